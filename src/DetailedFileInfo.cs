/*
 * Holds an integer ID paired with a string value; the constructor sets both, and the ID and Value
 * properties read or replace them afterwards.
 */
namespace PictureSplit
{
    /// <summary>
    /// 详细文件信息类
    /// </summary>
    public class DetailedFileInfo
    {
        private int iID = 0;

        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return iID; }
            set { iID = value; }
        }

        private string sValue = "";

        /// <summary>
        /// 值
        /// </summary>
        public string Value
        {
            get { return sValue; }
            set { sValue = value; }
        }

        public DetailedFileInfo(int ID, string Value)
        {
            iID = ID;
            sValue = Value;
        }
    }
}
