/*
 * Runs a demo-or-activated licence check backed by a two-line file in the Windows system
 * directory. Check creates the file on first run with a "Count" marker and an MD5 hex line, then
 * ReadActivationFile loads the version and remaining demo uses into fields that the AppVersion,
 * DemoCount and Edition properties expose. In demo state a DemoForm is shown with this instance
 * and the current language, and Cancel makes Check return false. ShrinkDemoCount rewrites the
 * count line, while SaveActivationKey replaces the file with an "xsa" marker and the SHA-256 hex
 * of the key and then reloads the fields. CheckActivationKey accepts a dash-separated key by
 * summing each part's character positions in m_CodeKey.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Security;
using System.Security.Cryptography;

namespace xshrinklib
{
	/// <summary>
	/// Summary description for Produktaktivation.
	/// </summary>
	public class Produktaktivation
	{
		/// <summary>
		/// The fields keep their defaults until Check or SaveActivationKey reads the file, and
		/// m_Language keeps its default until ActiveLanguage is set, so set the language before
		/// calling Check or ShowActivationForm.
		/// </summary>
		public Produktaktivation()
		{
        }


		//--------------------------------------------------------
		//Diese Grössen bei jedem Produkt neu setzen
		private const bool m_bPro = false;
		
		//WebShop-Adresse
		private const string m_cWebShopURL		= "http://store.eSellerate.net/s.aspx?s=STORE_ID_PLACEHOLDER";

		//Dateiname der Schlüsseldatei
		private const string m_cKeyFilename		="xspks.dat";
		private const string m_cKeyProFilename	="xspkp.dat";
 
		//Aktivierung
		private const string m_ExamineKey		="381B0F3717";
		private const string m_ExamineKeyPro	="1422115645";

		//Aktivierungscodes
		private const string m_CodeKey			="CQY4GPOTXAE8Z1UKJ3FD9W5S7N2LMBRV6IH";

		//DemoStart
		private const string m_DemoCountStart	="20";
		//-------------------------------------------------------------

		//Anzahl der noch verfügbaren Demoaufrufe
		private int m_DemoCount;

		//Status der Kopie <c>Activation.Version</c>
		private Version m_AppVersion;

		//Editionsabfrage <c>Activation.EditionType</c>
		private EditionType m_Edition;

		//Language
		Languages.Language m_Language;

		/// <summary>
		/// Enum-Definition
		/// </summary>
		public enum Version:int
		{
			Demo=0,
			Activated=1
		}
    
		/// <summary>
		/// Standard oder Professsional
		/// </summary>
		public enum EditionType:uint
		{
			Standard=0,
			Professinal=1
		}
    
		/// <summary>
		/// An activated copy returns true without a dialog; false comes only from a Cancel in the
		/// demo dialog, since file creation and reading return true or throw.
		/// </summary>
		public bool Check()
		{
			//Standardaktivierungsdatei erstellen, falls nicht vorhanden
			if(!File.Exists(System.Environment.SystemDirectory+@"\"+m_cKeyFilename))
				if(!CreateAktivationFile())
					return(false);
			
			//Check der Dateiinhalts
			if(!ReadActivationFile())
				return(false);

			//Demoabfrage
			if(m_AppVersion == Version.Demo) 
			{
				DemoForm  frm	= new DemoForm();
				frm.Produktaktivation = this;
				//Language
				frm.ActiveLanguage = m_Language;
				DialogResult dlg = frm.ShowDialog();
				// Any other dialog result lets the program continue in demo state.
				if(dlg == DialogResult.Cancel)
					return(false);
			}
			return(true);
		} 

		public void BuyProduct()
		{
			// Process.Start hands the URL to the shell, which opens it in the default browser.
			System.Diagnostics.Process.Start(m_cWebShopURL);
		}

		//Aktivierungsmanager aufrufen
		public bool ShowActivationForm()
		{
			ActivationForm frm			= new ActivationForm();
			frm.Produktaktivation	= this;
			//Language
			frm.ActiveLanguage			= m_Language;
			DialogResult dlg = frm.ShowDialog();
			if(dlg == DialogResult.OK)
			{
				// Re-reading the file makes the fields reflect a key saved during the dialog; if
				// the copy is still in demo state this shows the demo dialog again, and its result
				// does not change the true returned here.
				Check();
				return(true);
			}
			return(false);
		}

		//Anzahl Demoaufrufe verringern und speichern
		public void ShrinkDemoCount()
		{
			// Only the field is decremented here; UpdateActivationFile then persists it, and on
			// the next load any count without an entry in ReadActivationFile's table comes back as
			// 0.
			m_DemoCount--;
			UpdateActivationFile();
		}
		
		//neue Aktivierungsdatei erstellen
		private bool CreateAktivationFile()
		{
			//Variablen 
			FileStream f = null;
    
			//Datei zum Schreiben erstellen
			f = new FileStream(System.Environment.SystemDirectory+@"\"+m_cKeyFilename,System.IO.FileMode.Create,System.IO.FileAccess.Write);
			// FileMode.Create truncates an existing file, so calling this resets the file to the
			// starting demo count.
			StreamWriter s = new StreamWriter(f); 
			try
			{
				//Datei erzeugen
				s.WriteLine("Count");
				MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
				// The starting count is hashed as text, giving 16 MD5 bytes and thus 32 hex
				// characters on the second line.
				byte[] bytArray				 = System.Text.Encoding.UTF8.GetBytes(m_DemoCountStart);

				bytArray = md5.ComputeHash(bytArray);
				StringBuilder sb = new StringBuilder();
				foreach(byte b in bytArray)
				{
					// "x2" yields two digits per byte, e.g. byte 10 becomes "0a", so the line
					// length is fixed.
					sb.Append(b.ToString("x2").ToLower());
				}

				s.WriteLine(sb.ToString());

			}
			finally
			{
				// Closing the writer first flushes its buffered text to the stream before the
				// stream itself is closed.
				if(s != null) s.Close();
				if(f != null) f.Close();
			}
			return(true);
		}

		//Inhalt der Aktivationsdatei lesen
		private bool ReadActivationFile()
		{
			//Variablen
			FileStream f	= null;
    
			//Datei zum Lesen öffnen
			f				= new FileStream(System.Environment.SystemDirectory+@"\"+m_cKeyFilename,System.IO.FileMode.Open,System.IO.FileAccess.Read);
			//Standard 
			m_Edition		= EditionType.Standard;
			// Demo with count 0 is preset so every branch that matches nothing leaves the copy in
			// demo state with no uses left; this assignment to Standard is the only one to
			// m_Edition in this class.
			StreamReader s	= new StreamReader(f);
			//Standard
			m_AppVersion	= Version.Demo;
			m_DemoCount		= 0;

			try
			{
				// The "Count" test comes before the "xsa" test, and both use IndexOf, so the
				// marker may appear anywhere in the first line.
				string AppVersion=s.ReadLine();
				//Demo
				if(AppVersion.IndexOf("Count")!=-1)
				{
					//Demoversion
					m_AppVersion			= Version.Demo;
					//Anzahl Zugriffe auslesen(reverse)
					string sTemp			=s.ReadLine();
					// Each listed hash maps to a count from 20 down to 1; a second line that
					// matches none of them gives 0.
					if(sTemp == "98f13708210194c475687be6106a3b84") m_DemoCount=Convert.ToInt32("20");
					else if(sTemp == "1f0e3dad99908345f7439f8ffabdffc4") m_DemoCount=Convert.ToInt32("19");
					else if(sTemp == "6f4922f45568161a8cdf4ad2299f6d23") m_DemoCount=Convert.ToInt32("18");
					else if(sTemp == "70efdf2ec9b086079795c442636b55fb") m_DemoCount=Convert.ToInt32("17");
					else if(sTemp == "c74d97b01eae257e44aa9d5bade97baf") m_DemoCount=Convert.ToInt32("16");
					else if(sTemp == "9bf31c7ff062936a96d3c8bd1f8f2ff3") m_DemoCount=Convert.ToInt32("15");
					else if(sTemp == "aab3238922bcc25a6f606eb525ffdc56") m_DemoCount=Convert.ToInt32("14");
					else if(sTemp == "c51ce410c124a10e0db5e4b97fc2af39") m_DemoCount=Convert.ToInt32("13");
					else if(sTemp == "c20ad4d76fe97759aa27a0c99bff6710") m_DemoCount=Convert.ToInt32("12");
					else if(sTemp == "6512bd43d9caa6e02c990b0a82652dca") m_DemoCount=Convert.ToInt32("11");
					else if(sTemp == "d3d9446802a44259755d38e6d163e820") m_DemoCount=Convert.ToInt32("10");
					else if(sTemp == "45c48cce2e2d7fbdea1afc51c7c6ad26") m_DemoCount=Convert.ToInt32("9");
					else if(sTemp == "c9f0f895fb98ab9159f51fd0297e236d") m_DemoCount=Convert.ToInt32("8");
					else if(sTemp == "8f14e45fceea167a5a36dedd4bea2543") m_DemoCount=Convert.ToInt32("7");
					else if(sTemp == "1679091c5a880faf6fb5e6087eb1b2dc") m_DemoCount=Convert.ToInt32("6");
					else if(sTemp == "e4da3b7fbbce2345d7772b0674a318d5") m_DemoCount=Convert.ToInt32("5");
					else if(sTemp == "a87ff679a2f3e71d9181a67b7542122c") m_DemoCount=Convert.ToInt32("4");
					else if(sTemp == "eccbc87e4b5ce2fe28308fd9f2a7baf3") m_DemoCount=Convert.ToInt32("3");
					else if(sTemp == "c81e728d9d4c2f636f067f89cc14862c") m_DemoCount=Convert.ToInt32("2");
					else if(sTemp == "c4ca4238a0b923820dcc509a6f75849b") m_DemoCount=Convert.ToInt32("1");
					else m_DemoCount=Convert.ToInt32("0");
				}
				else if(AppVersion.IndexOf("xsa")!=-1)
				{
					//Produkt ist aktiviert
					m_AppVersion = Version.Activated;
				}
				else
				{
					//Demoversion
					m_AppVersion	= Version.Demo;
					// A first line with neither marker is treated as demo state with no uses left.
					m_DemoCount		= 0;
				}
			}
			finally
			{
				if(s!=null) s.Close();
				if(f!=null) f.Close();
			}
			// Returns true or throws, so Check's false branch on this call is never taken.
			return(true);
		}


		//Inhalt der Aktivationsdatei neu setzen
		private void UpdateActivationFile()
		{
			//Variablen 
			FileStream f = null;
    
			//Datei zum Schreiben erstellen
			f = new FileStream(System.Environment.SystemDirectory+@"\"+m_cKeyFilename,System.IO.FileMode.Create,System.IO.FileAccess.Write);
			StreamWriter s = new StreamWriter(f); 
			try
			{
				//Datei erzeugen
				s.WriteLine("Count");
				MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
				// Uses the same two-line layout as CreateAktivationFile, but with the current
				// in-memory count.
				byte[] bytArray				 = System.Text.Encoding.UTF8.GetBytes(m_DemoCount.ToString());

				bytArray = md5.ComputeHash(bytArray);
				StringBuilder sb = new StringBuilder();
				foreach(byte b in bytArray)
				{
					sb.Append(b.ToString("x2").ToLower());
				}

				s.WriteLine(sb.ToString());

			}
			finally
			{
				if(s != null) s.Close();
				if(f != null) f.Close();
			}
		}

		/// <summary>
		/// Generiert den Prüfschlüssel
		/// </summary>
		private string GenerateExamineKeyForInternalCheck(string RegKeyPart1,string RegKeyPart2,string RegKeyPart3,string RegKeyPart4,string RegKeyPart5)
		{
			// Each part becomes the hex of its position sum, padded to two digits: a sum of 6
			// gives "06", 26 gives "1A"; a sum above 255 gives three digits, so the joined string
			// can exceed ten characters.
			string[] RegKey				= new string[5];
			RegKey[0]					= Microsoft.VisualBasic.Conversion.Hex(RegKeyPartInfo(RegKeyPart1)).PadLeft(2,Convert.ToChar("0"));
			RegKey[1]					= Microsoft.VisualBasic.Conversion.Hex(RegKeyPartInfo(RegKeyPart2)).PadLeft(2,Convert.ToChar("0"));
			RegKey[2]					= Microsoft.VisualBasic.Conversion.Hex(RegKeyPartInfo(RegKeyPart3)).PadLeft(2,Convert.ToChar("0"));
			RegKey[3]					= Microsoft.VisualBasic.Conversion.Hex(RegKeyPartInfo(RegKeyPart4)).PadLeft(2,Convert.ToChar("0"));
			RegKey[4]					= Microsoft.VisualBasic.Conversion.Hex(RegKeyPartInfo(RegKeyPart5)).PadLeft(2,Convert.ToChar("0"));
			return(RegKey[0]+RegKey[1]+RegKey[2]+RegKey[3]+RegKey[4]);
		}

		/// <summary>
		/// Berechnet das Suchmuster anhand der Zeichenketten
		/// </summary>
		private int RegKeyPartInfo(string RegKeyPart)
		{
			// InStr returns the 1-based position of the character in m_CodeKey, or 0 if absent,
			// with case-sensitive matching; e.g. "CQY" sums 1+2+3 = 6, and an empty part sums to
			// 0.
			int myRegKeyPartInfo		= 0;
			string zChar				= "";
			for(int i=1;i<=RegKeyPart.Length;i++)
			{
				zChar					= RegKeyPart.Substring((i-1),1);
				myRegKeyPartInfo		+= Microsoft.VisualBasic.Strings.InStr(m_CodeKey,zChar,Microsoft.VisualBasic.CompareMethod.Binary) ;
			}
			return(myRegKeyPartInfo);
		}

		/// <summary>
		/// Überprüft den AktivierungsCode
		/// </summary>
		public bool CheckActivationKey(string AktivationKey)
		{
			string[] RegKeyParts;
			// Parts after the fifth are ignored, and a key with fewer than five parts is rejected.
			RegKeyParts=AktivationKey.Split('-');

			//Schlüssel ohne fünf Teile ist ungültig
			if(RegKeyParts.Length < 5)
				return(false);

			//Regkey erstellen
			if(GenerateExamineKeyForInternalCheck(RegKeyParts[0],RegKeyParts[1],RegKeyParts[2],RegKeyParts[3],RegKeyParts[4])==m_ExamineKey) 
			{
				//Produkt erfolgreich aktiviert
				return(true);
			}

			return(false);
		}

		//Schreibt Produktschlüssel in Datei
		public void SaveActivationKey(string AktivationKey)
		{
			FileStream f = null;  
			//Datei zum Schreiben erstellen
			f = new FileStream(System.Environment.SystemDirectory+@"\"+m_cKeyFilename,System.IO.FileMode.Create,System.IO.FileAccess.Write);
			// FileMode.Create discards any demo count, so after this the file holds only the
			// activation marker and key hash.
			StreamWriter s = new StreamWriter(f); 
			try
			{
				//Datei erzeugen
				s.WriteLine("xsa");
				SHA256Managed sha = new SHA256Managed();
				byte[] bytArray				 = System.Text.Encoding.UTF8.GetBytes(AktivationKey);

				// SHA-256 yields 32 bytes, written as 64 lowercase hex characters.
				bytArray = sha.ComputeHash(bytArray);
				StringBuilder sb = new StringBuilder();
				foreach(byte b in bytArray)
				{
					sb.Append(b.ToString("x2").ToLower());
				}

				s.WriteLine(sb.ToString());

			}
			finally
			{
				if(s != null) s.Close();
				if(f != null) f.Close();
			}

			//RegKeyFile neu setzen
			ReadActivationFile();
		}

		/// <summary>
		/// Gibt den Status der Kopie zurück
		/// </summary>
		public Version AppVersion
		{
			get
			{
				return(m_AppVersion);
			}
		}

		/// <summary>
		/// Gibt den DemoCount der Kopie zurück
		/// </summary>
		public int DemoCount
		{
			get
			{
				return(m_DemoCount);
			}
		}

		/// <summary>
		/// Setzt die Sprache
		/// </summary>
		public Languages.Language ActiveLanguage
		{
			set
			{
				// The language is stored only so it can be passed to the demo and activation
				// dialogs.
				m_Language		= value;
			}
		}

		/// <summary>
		/// Ermittelt die Standard oder Professionalversion
		/// </summary>
		public EditionType Edition
		{
			get
			{
				return(m_Edition);
			}
		}
	}
}
