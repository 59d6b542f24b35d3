/*
 * Keeps window placement and WindowState per string key in memory and exposes them as an array
 * that XmlSerializer can read and write. Attach restores any saved placement at once, reapplies
 * the saved WindowState when the window loads and records the placement again when it closes. Save
 * and Restore can also be called directly. Restore moves a window that would lie wholly outside
 * the virtual screen back into view, and centers windows with no saved entry on their owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage]
    public class WindowStateManager : IWindowStateManager
    {
        /// <summary>
        /// Serializable snapshot of one window; Name repeats the dictionary key so entries can be
        /// rebuilt from the array alone.
        /// </summary>
        public class StateInfo
        {
            public string Name { get; set; }
            public WindowState WindowState { get; set; }
            public double X { get; set; }
            public double Y { get; set; }
            public double Width { get; set; }
            public double Height { get; set; }
        }

        /// <summary>
        /// Key is the Attach/Save key; each key holds at most one snapshot.
        /// </summary>
        private readonly Dictionary<string, StateInfo> _stateInfo = new (); 

        [XmlElement( "StateInfo" )]
        public StateInfo[] XmlStateInfo
        {
            // Snapshot of current values in dictionary order, used when serializing.
            get { return _stateInfo.Values.ToArray(); }
            set
            {
                // Assigning replaces all entries; a null array leaves the manager empty.
                _stateInfo.Clear();
                if( value != null )
                { 
                    foreach( StateInfo info in value )
                    {
                        // Duplicate names keep the last entry; a null Name throws, because
                        // Dictionary rejects null keys.
                        _stateInfo[info.Name] = info;
                    }
                }
            }
        }

        public void Attach( string key, Window window )
        {
            Restore( key, window );
            // On load, the saved WindowState is applied again, or Normal if the key has none.
            window.Loaded += (sender, e) => window.WindowState = _stateInfo.ContainsKey(key)? _stateInfo[key].WindowState : WindowState.Normal;
            // Closing the window always overwrites the key's entry with its final placement.
            window.Closed += (sender,e) => Save( key, window );
        }

        public void Save( string key, Window window )
        {
            // Left, Top, Width and Height are copied as the window reports them at that moment,
            // replacing any earlier entry.
            _stateInfo[key] = new StateInfo
            {
                Name = key,
                WindowState = window.WindowState, 
                X = window.Left, 
                Y = window.Top, 
                Width = window.Width, 
                Height = window.Height
            };
        }

        public bool Restore( string key, Window window )
        {
            // True only when a saved entry was applied; no entry means false.
            bool enablestate = false;

            if( _stateInfo.TryGetValue( key, out StateInfo? value ))
            {
                double x = value.X, y = value.Y, width = value.Width, height = value.Height;
            
                double screenLeft = SystemParameters.VirtualScreenLeft;
                double screenTop = SystemParameters.VirtualScreenTop;
                double screenWidth = SystemParameters.VirtualScreenWidth;
                double screenHeight = SystemParameters.VirtualScreenHeight;

                // Rectangle overlap test: the window is kept where it is if any part of it lies on
                // the virtual screen spanning all monitors.
                if((( x + width > screenLeft ) && ( x < screenLeft + screenWidth )) && (( y + height > screenTop ) && ( y < screenTop + screenHeight )))
                {
                    // On current screens, just restore the state, no need to move it.
                }
                else 
                {
                    // Example: screen 0..1920 wide, window 800 wide at x 2500 gives adjustedLeft
                    // 560, then min(560, 1120) and max(0, ...) give x 560; a 2000-wide window
                    // gives min(-40, -80) = -80, clamped to 0.
                    double adjustedLeft = screenLeft + ( screenWidth - width )/2;
                    double adjustedTop = screenTop + ( screenHeight - height )/2;

                    x = Math.Max( screenLeft, Math.Min(  adjustedLeft, screenLeft + screenWidth - width ));
                    y = Math.Max( screenTop, Math.Min( adjustedTop, screenTop + screenHeight - height ));
                }

                window.Left = x;
                window.Top = y;
                window.Width = width;
                window.Height = height;
                window.WindowState = value.WindowState;
                window.UpdateLayout();

                enablestate = true;
            }
            else 
            {
                // center on the owner.
                if(( key != "MainWindow" ) && ( window.Owner != null ))
                {
                    // Without saved state, a window other than MainWindow opens centered on its
                    // owner; MainWindow and ownerless windows keep their default startup location.
                    window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    window.UpdateLayout();
                }
            }
     
            return enablestate;
        }
    }
}
