/*
 * Base for draggable field items in a fields drop area, switching visual states on mouse enter and
 * leave and exposing an automation peer. StringSource finds string settings by walking up the
 * visual tree to the first IPivotStringSetting ancestor. The explicit ICommandTarget members
 * forward to virtual methods, so subclasses can add commands. The base accepts
 * RemoveFilterCellCommand and RefreshGridCommand and passes the control itself as their parameter.
 */
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Synetors.Olap.Data;
using System.Windows;
using Synetors.Windows.Controls;
using System.Windows.Input;
using Synetors.Controls.Grids.AutomationPeers;
using System.Windows.Media;

namespace Synetors.Controls.Grids.Primitives
{
    public abstract class FieldItemControl : ContentControl, ICommandTarget
    {
        public FieldItemControl()
        {
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            this.GoToState(this.MouseOverState,false);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            // Any exception from the state change is discarded, so leaving the control never
            // raises.
            try
            {
                this.GoToState(this.NormalState, false);
            }
            catch
            {
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new FieldItemControlAutomationPeer(this);
        }

        internal FieldsDropAreaControl Owner
        {
            get;
            set;
        }

        public PivotStringSettings StringSource
        {
            get
            {
                // The parent is fetched before the test, so the control itself is never checked;
                // without any IPivotStringSetting ancestor the result is null.
                DependencyObject target = this;
                while (target != null)
                {
                    target = VisualTreeHelper.GetParent(target);
                    if (target is IPivotStringSetting)
                    {
                        return (target as IPivotStringSetting).StringSetting;
                    }
                }
                return null;
            }
        }

        internal bool GoToState(string state, bool transition)
        {
            return VisualStateManager.GoToState(this, state, transition);
        }

        /// <summary>
        /// Overrides should combine their own command types with this result so that the base
        /// commands still reach the control.
        /// </summary>
        protected virtual bool SupportsCommand(ICommand command)
        {
            return command is RemoveFilterCellCommand ||
                command is RefreshGridCommand;
        }

        protected virtual object GetParameter(CommandSource source)
        {
            if (source.Command is RemoveFilterCellCommand)
            {
                return this;
            }
            else if (source.Command is RefreshGridCommand)
            {
                return this;
            }
            
            // Unsupported commands get null, which differs from the false that
            // AdvancedFilterFieldControl returns.
            return null;
        }

        /// <summary>
        /// The state names must match the visual states in the control template;
        /// VisualStateManager.GoToState returns false when no state of that name exists.
        /// </summary>
        protected internal virtual string NormalState
        {
            get
            {
                return "Normal";
            }
        }

        protected internal virtual string MouseOverState
        {
            get
            {
                return "MouseOver";
            }
        }

        #region ICommandTarget Members

        bool ICommandTarget.SupportsCommand(ICommand command)
        {
            return this.SupportsCommand(command);
        }

        object ICommandTarget.GetParameter(CommandSource source)
        {
            return this.GetParameter(source);
        }

        #endregion
    }
}
