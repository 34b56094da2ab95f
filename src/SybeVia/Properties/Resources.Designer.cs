namespace SybeVia.Properties
{
    /// <summary>
    /// Typed access to Properties/Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan =
            new System.Resources.ResourceManager("SybeVia.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// The REC indicator shown while a channel records.
        /// </summary>
        internal static System.Drawing.Bitmap rec
        {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("rec"); }
        }
    }
}
