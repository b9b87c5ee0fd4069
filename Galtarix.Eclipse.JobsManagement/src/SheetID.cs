namespace Galtarix.Eclipse.JobsManagement
{
	/// <summary>
	/// SheetID that is used over RPC for specifying source document/sheet
	/// </summary>
	public struct SheetID
	{
		/// <summary>
		/// Public mutable fields in a struct: changes to a copy do not reach the original.
		/// </summary>
		public int DocumentNumber;
		public int SheetNumber;
        public SheetID(int documentNumber, int sheetNumber)
        {
            DocumentNumber = documentNumber;
            SheetNumber = sheetNumber;
        }
    }
}
