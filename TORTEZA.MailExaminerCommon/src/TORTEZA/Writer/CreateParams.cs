using TORTEZA.SysMessagingItems;

namespace TORTEZA.Writer
{
    /// <summary>
    /// One item to write and where its output goes.
    /// </summary>
    public class CreateParams
    {
        public GenericMessageItem objGenericMsgItem;
        public string DestinationFolderPath;
        /// <summary>The output file's name, when the caller chooses it.</summary>
        public string DestinationFileNameWithoutExtension;
        public string ShortFolderPath;
        public string TempStorageFolderPath;
        public WatermarkDetails watermarkDetails;
        public DemoLimitaionDetails demoLimitationDetails;
    }

    /// <summary>An image laid over each page of a PDF export.</summary>
    public class WatermarkDetails
    {
        public string ImagePath;
        public float imageOpacity;
        public bool scaleTofit;
    }

    /// <summary>What the demo version adds to each exported item.</summary>
    public class DemoLimitaionDetails
    {
        public bool IS_DEMO_VERSION;
        public string HTMLDEMOTEXT;
    }
}
