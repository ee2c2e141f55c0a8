/*
 * Holds the details of one print job as plain settable properties with no validation or logic, so
 * unset strings stay null and unset numbers stay zero.
 */
namespace PrintCatcherV2
{
	public class JobInfo
	{
		public string PrinterName { get; set; }

		public int Id { get; set; }

		/// <summary>
		/// Unsigned, unlike the other counts, so it can never hold a negative value.
		/// </summary>
		public uint TotalPages { get; set; }

		public int PagesWithSubPages { get; set; }

		public int PagesPerSheet { get; set; }

		public int Copies { get; set; }

		public int Duplex { get; set; }

		public bool Color { get; set; }

		public string DocumentName { get; set; }

		public string PageSizeName { get; set; }

		public int PageSize { get; set; }

		public string Status { get; set; }

		public string HostPrintQueue { get; set; }

		public bool IsPreDocument { get; set; }

		public string DataType { get; set; }

		public bool IsBooklet { get; set; }

		public MelreNor.UserDetails CurrentUser { get; set; }
	}
}
