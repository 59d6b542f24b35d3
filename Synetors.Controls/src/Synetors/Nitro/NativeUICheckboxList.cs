using Synetors.Controls.Theming.Implementation;
using Synetors.Core.BuiltInComponents;
using Synetors.Core.BuiltInModels;
using System;
using System.Windows.Media;

#if IGNITE_UI_NATIVE_API
namespace Synetors.Nitro
#else
namespace Synetors
#endif
{
    internal class NativeUICheckboxList : NativeUIComponent
    {
        private NativeUICheckboxListChangeEventHandler _labelClicked;
        private NativeUICheckboxListChangeEventHandler _change;
        private NativeUICheckboxListChangeEventHandler _itemAdded;
        private NativeUICheckboxListChangeEventHandler _itemRemoved;
        private NativeUICheckboxListIndexTypeChangedEventHandler _indexTypeChanged;
        private NativeUICheckboxListKeysClearedEventHandler _keysCleared;

        public INativeUICheckboxListBridge CheckboxListBridge
        {
            get { return (INativeUICheckboxListBridge)Bridge; }
        }

        public override NativeUIComponentBuiltInType Type
        {
            get
            {
                return NativeUIComponentBuiltInType.CheckboxList;
            }
        }

        public NativeUICheckboxListChangeEventHandler LabelClicked
        {
            get
            {
                return _labelClicked;
            }
            set
            {
                NativeUICheckboxListChangeEventHandler oldValue = _labelClicked;
                _labelClicked = value;
                if (_labelClicked != oldValue)
                {
                    if (oldValue != null)
                    {
                        this.RemoveBuiltInEventHandler(NativeUIBuiltInEvents.LabelClicked, oldValue);
                    }
                    if (_labelClicked != null)
                    {
                        this.AddBuiltInEventHandler(NativeUIBuiltInEvents.LabelClicked, _labelClicked);
                    }
                }
            }
        }

        public NativeUICheckboxListChangeEventHandler Change
        {
            get
            {
                return _change;
            }
            set
            {
                NativeUICheckboxListChangeEventHandler oldValue = _change;
                _change = value;
                if (_change != oldValue)
                {
                    if (oldValue != null)
                    {
                        this.RemoveBuiltInEventHandler(NativeUIBuiltInEvents.Change, oldValue);
                    }
                    if (_change != null)
                    {
                        this.AddBuiltInEventHandler(NativeUIBuiltInEvents.Change, _change);
                    }
                }
            }
        }

        public NativeUICheckboxListChangeEventHandler ItemAdded
        {
            get
            {
                return _itemAdded;
            }
            set
            {
                NativeUICheckboxListChangeEventHandler oldValue = _itemAdded;
                _itemAdded = value;
                if (_itemAdded != oldValue)
                {
                    if (oldValue != null)
                    {
                        this.RemoveBuiltInEventHandler(NativeUIBuiltInEvents.ItemAdded, oldValue);
                    }
                    if (_itemAdded != null)
                    {
                        this.AddBuiltInEventHandler(NativeUIBuiltInEvents.ItemAdded, _itemAdded);
                    }
                }
            }
        }

        public NativeUICheckboxListChangeEventHandler ItemRemoved
        {
            get
            {
                return _itemRemoved;
            }
            set
            {
                NativeUICheckboxListChangeEventHandler oldValue = _itemRemoved;
                _itemRemoved = value;
                if (_itemRemoved != oldValue)
                {
                    if (oldValue != null)
                    {
                        this.RemoveBuiltInEventHandler(NativeUIBuiltInEvents.ItemRemoved, oldValue);
                    }
                    if (_itemRemoved != null)
                    {
                        this.AddBuiltInEventHandler(NativeUIBuiltInEvents.ItemRemoved, _itemRemoved);
                    }
                }
            }
        }

        public NativeUICheckboxListIndexTypeChangedEventHandler IndexTypeChanged
        {
            get
            {
                return _indexTypeChanged;
            }
            set
            {
                NativeUICheckboxListIndexTypeChangedEventHandler oldValue = _indexTypeChanged;
                _indexTypeChanged = value;
                if (_indexTypeChanged != oldValue)
                {
                    if (oldValue != null)
                    {
                        this.RemoveBuiltInEventHandler(NativeUIBuiltInEvents.IndexTypeChanged, oldValue);
                    }
                    if (_indexTypeChanged != null)
                    {
                        this.AddBuiltInEventHandler(NativeUIBuiltInEvents.IndexTypeChanged, _indexTypeChanged);
                    }
                }
            }
        }

        public NativeUICheckboxListKeysClearedEventHandler KeysCleared
        {
            get
            {
                return _keysCleared;
            }
            set
            {
                NativeUICheckboxListKeysClearedEventHandler oldValue = _keysCleared;
                _keysCleared = value;
                if (_keysCleared != oldValue)
                {
                    if (oldValue != null)
                    {
                        this.RemoveBuiltInEventHandler(NativeUIBuiltInEvents.KeysCleared, oldValue);
                    }
                    if (_keysCleared != null)
                    {
                        this.AddBuiltInEventHandler(NativeUIBuiltInEvents.KeysCleared, _keysCleared);
                    }
                }
            }
        }

        public object DataSource
        {
            get
            {
                return this.GetBuiltInValue(NativeUIBuiltInProperties.DataSource);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.DataSource, value);
            }
        }

        public bool LabelClickTriggersChange
        {
            get
            {
                return (bool)this.GetBuiltInValue(NativeUIBuiltInProperties.LabelClickTriggersChange);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.LabelClickTriggersChange, value);
            }
        }
        public void Refresh()
        {
            this.CheckboxListBridge.Refresh(this.MethodTarget);
        }

        public System.Windows.Media.Brush ListBackgroundColor
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.Background);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.Background, value);
            }
        }

        public string DataMemberPath
        {
            get
            {
                return (string)this.GetBuiltInValue(NativeUIBuiltInProperties.DataMemberPath);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.DataMemberPath, value);
            }
        }

        public string SubtitleMemberPath
        {
            get
            {
                return (string)this.GetBuiltInValue(NativeUIBuiltInProperties.SubtitleMemberPath);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.SubtitleMemberPath, value);
            }
        }

        public string SelectedMemberPath
        {
            get
            {
                return (string)this.GetBuiltInValue(NativeUIBuiltInProperties.SelectedMemberPath);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.SelectedMemberPath, value);
            }
        }

        public string PropertyTypeMemberPath
        {
            get
            {
                return (string)this.GetBuiltInValue(NativeUIBuiltInProperties.PropertyTypeMemberPath);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.PropertyTypeMemberPath, value);
            }
        }

        public NativeUICheckboxListIndexType IndexType
        {
            get
            {
                return (NativeUICheckboxListIndexType)this.GetBuiltInValue(NativeUIBuiltInProperties.IndexType);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.IndexType, value);
            }
        }

        public ControlDisplayDensity Density
        {
            get
            {
                return (ControlDisplayDensity)this.GetBuiltInValue(NativeUIBuiltInProperties.Density);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.Density, value);
            }
        }

        public bool ShowSelectAll
        {
            get
            {
                return (bool)this.GetBuiltInValue(NativeUIBuiltInProperties.ShowSelectAll);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.ShowSelectAll, value);
            }
        }

        public string[] PrimaryKey
        {
            get
            {
                return (string[])this.GetBuiltInValue(NativeUIBuiltInProperties.PrimaryKey);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.PrimaryKey, value);
            }
        }

        public System.Windows.Media.Brush TextColor
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.TextColor);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.TextColor, value);
            }
        }

        public System.Windows.Media.Brush RowHoverBackgroundColor
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.HoverBackground);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.HoverBackground, value);
            }
        }

        public System.Windows.Media.Brush SearchIconColor
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.SearchIconColor);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.SearchIconColor, value);
            }
        }

        public System.Windows.Media.Brush SearchTextColor
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.SearchTextColor);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.SearchTextColor, value);
            }
        }

        public System.Windows.Media.Brush SearchBorderColor
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.SearchBorderColor);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.SearchBorderColor, value);
            }
        }

        public System.Windows.Media.Brush SearchFocusBorderColor
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.SearchFocusBorderColor);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.SearchFocusBorderColor, value);
            }
        }

        public System.Windows.Media.Brush SelectAllCaptionTextColor
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.SelectAllCaptionTextColor);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.SelectAllCaptionTextColor, value);
            }
        }

        public System.Windows.Media.Brush UncheckedBackgroundColor
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.UncheckedBackgroundColor);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.UncheckedBackgroundColor, value);
            }
        }

        public System.Windows.Media.Brush UncheckedBorderColor
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.UncheckedBorderColor);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.UncheckedBorderColor, value);
            }
        }

        public System.Windows.Media.Brush CheckedBackgroundColor
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.CheckedBackgroundColor);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.CheckedBackgroundColor, value);
            }
        }

        public System.Windows.Media.Brush CheckedBorderColor
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.CheckedBorderColor);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.CheckedBorderColor, value);
            }
        }

        public System.Windows.Media.Brush ScrollbarBackground
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.ScrollbarBackground);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.ScrollbarBackground, value);
            }
        }

        public System.Windows.Media.Brush ScrollbarHoverBackground
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.ScrollbarHoverBackground);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.ScrollbarHoverBackground, value);
            }
        }

        public System.Windows.Media.Brush ScrollbarActiveBackground
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetBuiltInValue(NativeUIBuiltInProperties.ScrollbarActiveBackground);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.ScrollbarActiveBackground, value);
            }
        }

        public bool CheckboxAlignedRight
        {
            get
            {
                return (bool)this.GetBuiltInValue(NativeUIBuiltInProperties.CheckboxAlignedRight);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.CheckboxAlignedRight, value);
            }
        }

        public object DataLegendTarget
        {
            get
            {
                return this.GetBuiltInValue(NativeUIBuiltInProperties.DataLegendTarget);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.DataLegendTarget, value);
            }
        }

        public double CheckboxCornerRadius
        {
            get
            {
                return (double)this.GetBuiltInValue(NativeUIBuiltInProperties.CornerRadius);
            }
            set
            {
                this.SetBuiltInValue(NativeUIBuiltInProperties.CornerRadius, value);
            }
        }

        internal void SetGridColumnProvider(object provider)
        {
            this.CheckboxListBridge.SetGridColumnProvider(MethodTarget, provider);
        }

        internal void ClearSelectedKeys()
        {
            this.CheckboxListBridge.ClearSelectedKeys(this.MethodTarget);
        }

        internal void AddSelectedKey(string[] key, object[] value)
        {
            this.CheckboxListBridge.AddSelectedKey(this.MethodTarget, key, value);
        }

        internal void InsertSelectedKey(int index, string[] key, object[] value)
        {
            this.CheckboxListBridge.InsertSelectedKey(this.MethodTarget, index, key, value);
        }

        internal void RemoveSelectedKeyAt(int index)
        {
            this.CheckboxListBridge.RemoveSelectedKeyAt(this.MethodTarget, index);
        }
    }
}
