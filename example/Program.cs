using System;
using xshrinklib;

namespace Example
{
	/// <summary>
	/// Beispiel: übernimmt den Teil des Hostprogramms vor dessen eigentlicher Arbeit.
	/// </summary>
	class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			Produktaktivation aktivation = new Produktaktivation();
			aktivation.ActiveLanguage = (args.Length > 0 && args[0] == "EN") ? Languages.Language.EN : Languages.Language.DE;
			if (!aktivation.Check())
			{
				Console.WriteLine("Ended: " + aktivation.AppVersion + ", " + aktivation.DemoCount + " tries left");
				return 1;
			}
			//Ein Versuch wird gezählt, solange welche übrig sind
			if (aktivation.AppVersion == Produktaktivation.Version.Demo && aktivation.DemoCount > 0)
				aktivation.ShrinkDemoCount();
			Console.WriteLine(aktivation.AppVersion + ", " + aktivation.DemoCount + " tries left");
			return 0;
		}
	}
}
