namespace xshrinklib
{
	/// <summary>
	/// Sprachen der Dialoge.
	/// </summary>
	public class Languages
	{
		/// <summary>
		/// DE zuerst: eine nicht gesetzte Sprache ist Deutsch
		/// </summary>
		public enum Language
		{
			DE,
			EN
		}
	}
}
