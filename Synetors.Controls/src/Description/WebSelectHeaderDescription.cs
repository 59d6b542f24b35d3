namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Defines a descriptive object for 'WebSelectHeader'.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebSelectHeaderDescription : Description
    {
        public virtual string Type => "WebSelectHeader";
    
        public WebSelectHeaderDescription()
        {
        }
    }
}
