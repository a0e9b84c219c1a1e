/*
 * Tests start Produktaktivation the way the host program does and answer its dialogs from code.
 * The constructor gives each test a new temporary working directory, and Dispose removes it. Run
 * hooks Application.Idle and hands each newly visible form to the next queued step. The steps read
 * controls by name and press buttons with PerformClick. Their findings are saved into locals and
 * asserted once Run returns. A count lowered by ShrinkDemoCount is read back by a new instance's
 * Check, so each test's expectations depend on that count starting at twenty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

// One display and one working directory (the key file lands there under Mono): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace xshrinklib.Tests
{
	/// <summary>
	/// Each job started as the host program starts it, through Produktaktivation, in a fresh working directory.
	/// The dialogs that the library opens are answered in turn by the steps handed to Run.
	/// </summary>
	public class ProduktaktivationTests : IDisposable
	{
		/// <summary>
		/// Taken before the constructor changes directory, so Dispose can restore it.
		/// </summary>
		private readonly string m_OldDirectory = Directory.GetCurrentDirectory();
		private readonly string m_Directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public ProduktaktivationTests()
		{
			Directory.CreateDirectory(m_Directory);
			Directory.SetCurrentDirectory(m_Directory);
		}

		public void Dispose()
		{
			Directory.SetCurrentDirectory(m_OldDirectory);
			// The process leaves the directory before the recursive delete removes it.
			Directory.Delete(m_Directory, true);
		}

		// Runs host while each dialog that shows is handed to the next step; a dialog with no step left is
		// closed, so a broken job fails instead of hanging.
		private static T Run<T>(Func<T> host, params Action<Form>[] steps)
		{
			Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
			Form last = null;
			// Idle fires many times while a dialog waits. Comparing against last means each dialog
			// gets only one step. The last visible form in OpenForms counts as the top one.
			EventHandler idle = (s, e) =>
			{
				Form top = null;
				foreach (Form f in Application.OpenForms)
					if (f.Visible) top = f;
				if (top == null || top == last) return;
				last = top;
				// A dialog with no step left is closed, which ends its modal loop.
				if (queue.Count == 0) { top.Close(); return; }
				queue.Dequeue()(top);
			};
			Application.Idle += idle;
			T result;
			// Dialogs opened by host run their own message loops, and these raise Idle. The
			// handler is removed even if host throws.
			try { result = host(); }
			finally { Application.Idle -= idle; }
			// Every step must have been used, so a dialog that never appeared fails the test.
			Assert.Empty(queue);
			return result;
		}

		private static T Find<T>(Form form, string name) where T : Control
		{
			// Searches nested controls too. If no control has that name, indexing [0] throws.
			return (T)form.Controls.Find(name, true)[0];
		}

		private static void Click(Form form, string name)
		{
			Find<Button>(form, name).PerformClick();
		}

		private static Produktaktivation New(Languages.Language language)
		{
			Produktaktivation aktivation = new Produktaktivation();
			aktivation.ActiveLanguage = language;
			return aktivation;
		}

		[Fact]
		public void CheckShowsTheNoticeWithTwentyTriesAndReturnsItsAnswer()
		{
			string info = null;
			Assert.True(Run(New(Languages.Language.EN).Check, f =>
			{
				info = Find<Label>(f, "m_InfoDemoCount").Text;
				Click(f, "m_TestItButton");
			}));
			// The notice reports twenty tries left before any try has been counted.
			Assert.Equal("You still can compress 20 additional Excel-files!", info);
			Assert.False(Run(New(Languages.Language.EN).Check, f => Click(f, "m_ExitButton")));
		}

		[Fact]
		public void ShrinkDemoCountIsReadByTheNextCheckDownToNoneLeft()
		{
			Produktaktivation aktivation = New(Languages.Language.EN);
			Run(aktivation.Check, f => Click(f, "m_TestItButton"));
			aktivation.ShrinkDemoCount();

			string info = null;
			int bar = -1;
			Action<Form> read = f =>
			{
				info = Find<Label>(f, "m_InfoDemoCount").Text;
				bar = Find<ProgressBar>(f, "m_DemoCountProgressBar").Value;
				Click(f, "m_TestItButton");
			};
			aktivation = New(Languages.Language.EN);
			Run(aktivation.Check, read);
			// The count was lowered by the first instance and is seen by a fresh one.
			Assert.Equal(19, aktivation.DemoCount);
			Assert.Equal("You still can compress 19 additional Excel-files!", info);
			// The bar appears to show used tries in steps of five: one used of twenty gives 5, and
			// all twenty used gives 100.
			Assert.Equal(5, bar);

			// Nineteen more calls bring 19 down to zero.
			for (int i = 0; i < 19; i++)
				aktivation.ShrinkDemoCount();
			aktivation = New(Languages.Language.EN);
			Run(aktivation.Check, read);
			Assert.Equal(0, aktivation.DemoCount);
			Assert.Equal("You exceeded all your tries!", info);
			Assert.Equal(100, bar);
		}

		[Fact]
		public void TheNoticeSpeaksTheActiveLanguage()
		{
			string[] texts = null;
			Action<Form> read = f =>
			{
				texts = new string[] { f.Text, Find<Label>(f, "m_InfoDemoCount").Text, Find<Button>(f, "m_ExitButton").Text, Find<Button>(f, "m_TestItButton").Text };
				Click(f, "m_TestItButton");
			};
			Run(New(Languages.Language.EN).Check, read);
			Assert.Equal(new string[] { "Warning", "You still can compress 20 additional Excel-files!", "Exit", "Test now!" }, texts);
			Run(New(Languages.Language.DE).Check, read);
			Assert.Equal(new string[] { "Hinweis", "Sie können noch 20 Excel-Dateien komprimieren!", "Beenden", "Jetzt testen!" }, texts);
		}

		[Fact]
		public void TheKeyDialogSplitsAKeyKeepsActivateDisabledAndCancelShowsTheNoticeAgain()
		{
			string title = null;
			string[] fields = null;
			bool focusMoved = false, enabledRefused = true, enabledEmpty = true, noticeAgain = false;
			Produktaktivation aktivation = New(Languages.Language.EN);
			Assert.True(Run(aktivation.Check,
				f => Click(f, "m_AktivateButton"),
				f =>
				{
					title = f.Text;
					Find<TextBox>(f, "m_RegKey1").Text = "ABCDE";
					focusMoved = Find<TextBox>(f, "m_RegKey2").Focused;
					// Pasting a whole dashed key into the first box spreads its five groups over
					// the five boxes.
					Find<TextBox>(f, "m_RegKey1").Text = "VWXYZ-FGHIJ-KLMNO-PQRST-UVWXY";
					fields = new string[] { "m_RegKey1", "m_RegKey2", "m_RegKey3", "m_RegKey4", "m_RegKey5" };
					for (int i = 0; i < fields.Length; i++)
						fields[i] = Find<TextBox>(f, fields[i]).Text;
					// A key of the right shape but refused keeps Activate disabled, and so does a
					// blank box.
					enabledRefused = Find<Button>(f, "m_AktivationButton").Enabled;
					Find<TextBox>(f, "m_RegKey3").Text = "";
					enabledEmpty = Find<Button>(f, "m_AktivationButton").Enabled;
					Click(f, "m_ExitButton");
				},
				f =>
				{
					// Cancelling the key dialog brings back the notice, whose Test button then
					// makes Check return true.
					noticeAgain = f is DemoForm;
					Click(f, "m_TestItButton");
				}));
			Assert.Equal("Activation of Product", title);
			Assert.True(focusMoved);
			Assert.Equal(new string[] { "VWXYZ", "FGHIJ", "KLMNO", "PQRST", "UVWXY" }, fields);
			Assert.False(enabledRefused);
			Assert.False(enabledEmpty);
			Assert.True(noticeAgain);

			// Leaving the key dialog returns false and keeps the Demo version.
			Assert.False(Run(aktivation.ShowActivationForm, f => Click(f, "m_ExitButton")));
			Assert.Equal(Produktaktivation.Version.Demo, aktivation.AppVersion);
		}

		[Fact]
		public void CheckActivationKeyRefusesShortAndWrongKeys()
		{
			Produktaktivation aktivation = new Produktaktivation();
			// A key with only four groups is refused, and so is a five-group key of the right
			// shape but wrong content.
			Assert.False(aktivation.CheckActivationKey("ABCDE-FGHIJ-KLMNO-PQRST"));
			Assert.False(aktivation.CheckActivationKey("ABCDE-FGHIJ-KLMNO-PQRST-UVWXY"));
		}
	}
}
