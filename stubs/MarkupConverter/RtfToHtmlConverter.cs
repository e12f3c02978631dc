// Stand-in for the MarkupConverter library (not served by NuGet): the one call Ekonomi makes,
// RtfToHtmlConverter.ConvertRtfToHtml, handed on to the RtfPipe package.
namespace MarkupConverter
{
    public static class RtfToHtmlConverter
    {
        /// <summary>
        /// The HTML for an RTF text (an e-mail body written in a RichTextBox).
        /// </summary>
        public static string ConvertRtfToHtml(string rtfText)
        {
            return RtfPipe.Rtf.ToHtml(rtfText);
        }
    }
}
