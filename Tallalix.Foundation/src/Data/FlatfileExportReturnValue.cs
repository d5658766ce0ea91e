namespace Tallalix.Foundation.Data
{
    /// <summary>
    /// The result of FlatfileExport.ExportDataList.
    /// </summary>
    public enum FlatfileExportReturnValue
    {
        Successfull,
        DefaultExportError,
    }
}
