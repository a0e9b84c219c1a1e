namespace xshrinklib
{
	/// <summary>
	/// Summary description for ShapeInfo.
	/// </summary>
	public class ShapeInfo
	{
		/// <summary>
		/// Plain data holder. Fields start at zero and an empty filename.
		/// </summary>
		public int		Sheet		= 0;
		public float	Left		= 0;
		public float	Top			= 0;
		public float	Width		= 0;
		public float	Heigth		= 0;
		public string	Filename	= "";
		
		public ShapeInfo()
		{
		}
	}
}
