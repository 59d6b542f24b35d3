/*
 * Builds the WPF-side objects for four built-in component types. Each helper creates a WPF element
 * and a bridge object, places both in a new wrapper, and passes the wrapper to the caller's
 * callback. One shared instance is created lazily, and creating it also installs the window
 * bridge, so any use of Instance, including Register, sets that up first. Register adds the shared
 * instance to NativeUIComponent, and one overload first changes the flavor it reports.
 */
using Synetors.Controls.Layouts;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls
{
    public class NativeUICoreFactory : INativeUIElementFactory
    {
		private static NativeUICoreFactory _instance;
		public static NativeUICoreFactory Instance
		{
			get
			{
				// Only the first access creates the instance and assigns NativeUIWindow.Bridge.
				// Later accesses return the same object and leave the bridge as it is.
				if ( _instance == null )
				{
                    _instance = new NativeUICoreFactory();

                    NativeUIWindow.Bridge = new WPFWindowBridge();
				}

				return _instance;
			}
		}

		#region INativeUIElementFactory
		NativeUIElementFactoryFlavor INativeUIElementFactory.Flavor
		{
			get { return _flavor; }
		}

        /// <summary>
        /// Stays XPlat unless Register(flavor) overwrites it. Because the instance is shared, the
        /// last such call decides what Flavor reports.
        /// </summary>
        private NativeUIElementFactoryFlavor _flavor = NativeUIElementFactoryFlavor.XPlat;
        
		public static void Register()
		{
			NativeUIComponent.AddFactory( Instance );
		}

		public static void Register(NativeUIElementFactoryFlavor flavor)
		{
			// The flavor is set before the factory is added, so it is already in place when
			// AddFactory runs.
			Instance._flavor = flavor;
			NativeUIComponent.AddFactory( Instance );
		}
        

		bool INativeUIElementFactory.SupportsComponent( NativeUIComponentBuiltInType type )
		{
			// These four cases are the same ones CreateComponent handles, and any other type
			// reports false.
			switch ( type )
			{
				case NativeUIComponentBuiltInType.Popup:
				case NativeUIComponentBuiltInType.Content:
				case NativeUIComponentBuiltInType.Grid:
                case NativeUIComponentBuiltInType.Absolute:
                    return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Creates a specified native UI component
		/// </summary>
		/// <param name="type">Requested component type</param>
		/// <param name="onCreated">Callback to receive the created component</param>
        void INativeUIElementFactory.CreateComponentSync(object context, NativeUIComponentBuiltInType type, Action<object> onCreated)
		{
            ((INativeUIElementFactory)this).CreateComponent(context, type, onCreated);
        }

        void INativeUIElementFactory.CreateComponent(object context, NativeUIComponentBuiltInType type, Action<object> onCreated )
        {
            // A type outside the four handled cases matches no case, so onCreated is never called
            // for it.
            switch ( type )
            {
                case NativeUIComponentBuiltInType.Content:
                    CreateContent( onCreated );
                    break;
                case NativeUIComponentBuiltInType.Popup:
                    CreatePopup( onCreated );
                    break;
                case NativeUIComponentBuiltInType.Grid:
                    CreateGrid( onCreated );
                    break;
                case NativeUIComponentBuiltInType.Absolute:
                    CreateAbsolutePanel( onCreated );
                    break;
            }
        }
		#endregion // INativeUIElementFactory

		#region Creation Helpers

		private void CreatePopup( Action<object> onCreated )
		{
			var xpopup = new XamPopup();
			var popupBridge = new XamPopupBridge();

			var popup = new NativeUIPopup();
			popup.NativeElement = xpopup;
			popup.Bridge = popupBridge;

			onCreated( popup );
		}

		private void CreateGrid( Action<object> onCreated )
		{
			// The Grid sits inside a Border. The Border is both the exposed NativeElement and the
			// object the bridge is built around, so the Grid is reached only through Child.
			var grid = new System.Windows.Controls.Grid();
            var gridBorder = new System.Windows.Controls.Border();
			var gridBridge = new GridBridge( gridBorder );

			var nui = new NativeUIGrid();
			nui.NativeElement = gridBorder;
			gridBorder.Child = grid;

			nui.Bridge = gridBridge;

			onCreated( nui );
		}

        private void CreateAbsolutePanel( Action<object> onCreated )
        {
            // Uses the same Border-around-panel layout as CreateGrid, with a Canvas inside, but
            // this bridge takes no element.
            var panelBorder = new System.Windows.Controls.Border();

            var panel = new System.Windows.Controls.Canvas();
            panelBorder.Child = panel;

            var panelBridge = new AbsolutePanelBridge();

            var nui = new NativeUIAbsolutePanel();
            nui.NativeElement = panelBorder;
            nui.Bridge = panelBridge;

            onCreated( nui );
        }

		private void CreateContent( Action<object> onCreated )
		{
			var content = new ContentControl();
			var bridge = new ContentControlBridge();

			var nui = new NativeUIContent();
			nui.NativeElement = content;
			nui.Bridge = bridge;

			onCreated( nui );
		}

		#endregion // Creation Helpers
	}
}
