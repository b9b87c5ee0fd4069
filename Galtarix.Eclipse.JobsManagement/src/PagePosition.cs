/*
 * Pairs a PageID with an output file name. ToString shows only the numbers, for example [2,5].
 */
namespace Galtarix.Eclipse.JobsManagement
{
    internal class PagePosition
    {
        public PageID PageID { get; set; }

        public string OutputFileName { get; set; }

        public void SetValue(PageID pageID, string outputFileName)
        {
            this.PageID = pageID;
            this.OutputFileName = outputFileName;
        }

        public override string ToString()
        {
            return string.Format("[{0},{1}]", PageID.DocumentNumber, PageID.PageNumber);
        }
    }
}
