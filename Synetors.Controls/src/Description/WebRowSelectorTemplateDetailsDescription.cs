/*
 * Holds the per-row values given to a row selector template: position, row id, key and selection
 * state. Each setter stores its value and reports its property name through MarkDirty. No metadata
 * class is declared here.
 */
using Synetors.Controls.Description;
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Synetors.Controls.Description {
    [DontHide]
    [DontObfuscate]
    public class WebRowSelectorTemplateDetailsDescription : Description {
        /// <summary>
        /// Index is a double, not an int, so callers read it back as a floating value.
        /// </summary>
        private double _index;
        private object _rowID;
        private object _key;
        private bool _selected;

        public virtual string Type {
            get { return "WebRowSelectorTemplateDetails"; }

        }

        public WebRowSelectorTemplateDetailsDescription() {
        }

        [ClientName("index")]
        public double Index {
            get { return this._index; }

            set {
                this._index = value;
                // Every setter marks its own name after storing the value, even when the new value
                // equals the old one.
                this.MarkDirty("Index");
            }

        }

        [ClientName("rowID")]
        public object RowID {
            get { return this._rowID; }

            set {
                this._rowID = value;
                this.MarkDirty("RowID");
            }

        }

        [ClientName("key")]
        public object Key {
            get { return this._key; }

            set {
                this._key = value;
                this.MarkDirty("Key");
            }

        }

        [ClientName("selected")]
        public bool Selected {
            get { return this._selected; }

            set {
                this._selected = value;
                this.MarkDirty("Selected");
            }

        }

    }
}
