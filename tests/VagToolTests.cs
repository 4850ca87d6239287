/*
 * xUnit tests that run Program's wav and vag copy steps against a fresh folder under the system
 * temp path, and check that MainForm shows both buttons. Helpers write and read text files
 * relative to that root. copyWavs seeds wav files whose contents are their own relative paths, so
 * a copied file's source can be read back from it. It then runs the wav step and returns the same
 * Program instance, so copyVags runs on the object that did the wav copy.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace VagTool
{
	public class VagToolTests
	{
		/// <summary>
		/// xUnit builds a new class instance for each test, so each test gets its own random root.
		/// </summary>
		private string m_sRoot = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());

		private void write(string sPath, string sText)
		{
			Directory.CreateDirectory (Path.GetDirectoryName (Path.Combine (m_sRoot, sPath)));
			File.WriteAllText (Path.Combine (m_sRoot, sPath), sText);
		}

		private string read(string sPath)
		{
			return File.ReadAllText (Path.Combine (m_sRoot, sPath));
		}

		private Program copyWavs(params string[] asWavs)
		{
			foreach (string sWav in asWavs)
				write ("wavs/" + sWav, sWav);
			// The tool works relative to the process-wide current directory, so this must be set
			// before the copy runs.
			Environment.CurrentDirectory = Path.Combine (m_sRoot, "wavs");
			Program tool = new Program ();
			tool.copyWavs ();
			return tool;
		}

		[Fact]
		public void WindowHasBothButtons()
		{
			using (MainForm form = new MainForm ())
			{
				form.Show ();
				string[] asTexts = form.Controls.OfType<Button> ().Select (b => b.Text).OrderBy (s => s).ToArray ();
				Assert.Equal (new[] { "Copy vags to XSound_VAG ...", "Copy wavs to temp folder ..." }, asTexts);
			}
		}

		[Fact]
		public void CopyWavsFlattensAndRenames()
		{
			write ("wavs/temp_folder/old.wav", "leftover");
			copyWavs ("a.wav", "a_name_over_twenty_chars.wav", "sub/a.wav", ".svn/b.wav");

			string[] asNames = Directory.GetFiles (Path.Combine (m_sRoot, "wavs/temp_folder")).Select (Path.GetFileName).OrderBy (s => s).ToArray ();
			// Expected result: .svn content and the leftover old.wav are gone, and the
			// twenty-plus-character name and the flattened sub/a.wav, which clashes with a.wav,
			// become __0 and __1.
			Assert.Equal (new[] { "__0.wav", "__1.wav", "a.wav" }, asNames);
			Assert.Equal ("a_name_over_twenty_chars.wav", read ("wavs/temp_folder/__0.wav"));
			Assert.Equal ("sub/a.wav", read ("wavs/temp_folder/__1.wav"));
		}

		[Fact]
		public void CopyVagsRestoresNamesAndFolders()
		{
			Program tool = copyWavs ("a.wav", "sub/a.wav", "sub2/stereo.wav", "sub2/none.wav", "sub.wav.old/st.wav");
			write ("wavs/temp_folder/a.wav.vag", "top");
			write ("wavs/temp_folder/__0.wav.vag", "sub");
			write ("wavs/temp_folder/stereo.wav-L.vag", "L");
			write ("wavs/temp_folder/stereo.wav-R.vag", "R");
			write ("wavs/temp_folder/st.wav-L.vag", "L2");
			write ("wavs/temp_folder/st.wav-R.vag", "R2");
			tool.copyVags ();

			Assert.Equal ("top", read ("XSound_VAG/a.vag"));
			Assert.Equal ("sub", read ("XSound_VAG/sub/a.vag"));
			Assert.Equal ("L", read ("XSound_VAG/sub2/stereoL.vag"));
			Assert.Equal ("R", read ("XSound_VAG/sub2/stereoR.vag"));
			// Only the file's own extension changes, never a ".wav" in a folder's name.
			Assert.Equal ("L2", read ("XSound_VAG/sub.wav.old/stL.vag"));
			Assert.Equal ("R2", read ("XSound_VAG/sub.wav.old/stR.vag"));
			// Six files, because none.wav got no vag and so yields no output.
			Assert.Equal (6, Directory.GetFiles (Path.Combine (m_sRoot, "XSound_VAG"), "*", SearchOption.AllDirectories).Length);
			Assert.False (Directory.Exists (Path.Combine (m_sRoot, "wavs/temp_folder")));
		}
	}
}
