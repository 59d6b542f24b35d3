/*
 * Declares the TransactionState property map and registers it with a TypeDescriptionContext.
 * EnsureMetadata builds the static dictionary once and marks it seen. Register then adds a
 * constructor for TransactionStateDescription and the map under the name TransactionState.
 */
namespace Synetors.Controls.Description
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    
    
    
    
    
    public class TransactionStateDescriptionMetadata
    {
        
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        
        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            if ((_metadata == null))
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // A context that already reports this dictionary skips only MarkSeen; the
            // registrations in Register still happen.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // The three reference properties are typed DataRef. TransactionType is an exported
            // string type whose @names key lists Add, Update and Delete separated by semicolons.
            metadata["IdRef"] = "(w:ID,xam:ID,p:ID)DataRef";
            metadata["TransactionType"] = "ExportedType:string:TransactionType";
            metadata["TransactionType@names"] = "Add;Update;Delete";
            metadata["ValueRef"] = "(w:Value,p:Value)DataRef";
            metadata["VersionRef"] = "(w:Version,p:Version)DataRef";
        }
        
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("TransactionState", delegate()
            {
                return new TransactionStateDescription();
            });
            context.Register("TransactionState", _metadata);
        }
    }
}
