namespace SvgConvert.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// Writes the user-scoped settings, so the next start reads them.
        /// </summary>
        public void SaveSetting()
        {
            Save();
        }
    }
}
