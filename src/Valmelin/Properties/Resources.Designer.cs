namespace G_MediaRecorder.Properties
{
    /// <summary>
    /// The recorder's resources (Resources.resx), read as the designer reads them.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("G_MediaRecorder.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>The blinking REC indicator.</summary>
        internal static global::System.Drawing.Bitmap rec
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("rec"); }
        }
    }
}
