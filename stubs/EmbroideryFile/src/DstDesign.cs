// Stands in for the outside library EmbroideryFile, which can't be had: only the members that
// ContourLibrary calls.
namespace EmbroideryFile
{
    /// <summary>
    /// The design data that a DST file carries in its header.
    /// </summary>
    public class DstDesign
    {
        /// <summary>
        /// Written to the LA: field of the header, cut to its 16 characters.
        /// </summary>
        public string DesignName { get; set; }
    }
}
