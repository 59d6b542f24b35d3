/*
 * Registers the ToolActionEventDetail description type with a TypeDescriptionContext. A lazily
 * built static table maps each property name to a type tag, and Register adds both that table and
 * a factory that creates new ToolActionEventDetailDescription objects. Unlike the derived tool
 * action types, Register calls no base registration, and FillMetadata starts from an empty table.
 */
using System;using System.Collections;using System.Collections.Generic;using System.Globalization;
namespace Synetors.Controls.Description
{
    public class ToolActionEventDetailDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                var localMetadata = new Dictionary<string, string>();
                
                // Fill the metadata
                ToolActionEventDetailDescriptionMetadata.FillMetadata(localMetadata);
                
                
                _metadata = localMetadata;
            }
            
            // A context that already holds this dictionary returns early; any other context is
            // marked as having seen it.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
        
            context.MarkSeen(_metadata);
          
            
        }

      
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata[@"ActionId"] = @"String";

metadata[@"ActionType"] = @"ExportedType:string:ToolActionType";

// A key with the @names suffix lists, separated by semicolons, the allowed names of the exported
// string type given to ActionType. Nineteen names appear here, starting with Unknown.
metadata[@"ActionType@names"] = @"Unknown;GroupHeader;Checkbox;IconButton;Label;NumberInput;Radio;Separator;IconMenu;Button;SubPanel;CheckboxList;FieldSelector;ButtonPair;Combo;TextInput;ColorEditor;RadioGroup;CheckboxGroup";

metadata[@"IsModified"] = @"Boolean";

metadata[@"BoolValue"] = @"Boolean";

metadata[@"NumberValue"] = @"Number:double";

metadata[@"DateTimeValue"] = @"Date";

metadata[@"UntypedValueRef"] = @"(w:UntypedValue,p:UntypedValue)DataRef";

metadata[@"StringValue"] = @"String";
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            
            
              
            // EnsureMetadata must come first so that _metadata is non-null when it is passed to
            // context.Register.
            EnsureMetadata(context);

            
            context.RegisterDescriptionConstructor("ToolActionEventDetail", () => { return new Synetors.Controls.Description.ToolActionEventDetailDescription(); });
context.Register("ToolActionEventDetail", _metadata);
        }
    }
}
