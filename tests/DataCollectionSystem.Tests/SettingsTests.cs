/*
 * Tests the settings dialog FormSystemSetting and ConfigValue's load and save path. ClickOK
 * presses OK with a timer running, so a modal message box raised by the click is read and closed
 * on the UI thread. A null return means no box appeared. The first test points
 * MainForm.configValue at a fresh file and restores it in finally. The second checks that a broken
 * file gives defaults and logs one error, and that the config still saves to its path.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonLib.Config;
using CommonLib.LOG;
using Xunit;

namespace DataCollectionSystem.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Clicks OK on the open settings form; a message box it raises is closed and its text
        /// returned.
        /// </summary>
        private static string ClickOK(FormSystemSetting form)
        {
            string message = null;
            // The timer has to start before PerformClick, because a modal box blocks the click
            // until it closes and the tick fires inside that box's message loop.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                    if (open != form && open.Modal)
                    {
                        // Joins each control's text and then the box title; callers only test it
                        // for null.
                        message = string.Join("|", open.Controls.Cast<Control>().Select(c => c.Text)) + open.Text;
                        open.Close();
                    }
            };
            timer.Start();
            ((Button)form.Controls.Find("btnOK", true)[0]).PerformClick();
            timer.Dispose();
            return message;
        }

        [Fact]
        public void OkSavesTheEnteredSettingsAndAWrongEntryIsRefused()
        {
            string file = Path.GetFullPath("SettingsTest.json");
            File.Delete(file);
            ConfigValue original = MainForm.configValue;
            MainForm.configValue = ConfigValue.InitConfig(file);
            // One card entry, whose default thresholds include the 1.0 that is edited to 0.5
            // below.
            MainForm.configValue.cardInfos.Add(new ConfigValue.CardInfo { HostName = "192.168.1.200" });
            try
            {
                using (var form = new FormSystemSetting())
                {
                    form.Show();
                    TextBox text = (TextBox)form.Controls.Find("textConfig", true)[0];
                    // The replacement relies on the default SaveSampleTimeSecond of 15 being
                    // written as "SaveSampleTimeSecond": 15.
                    text.Text = text.Text.Replace("\"SaveSampleTimeSecond\": 15", "\"SaveSampleTimeSecond\": 20");
                    string refused = null;
                    string good = text.Text;
                    // A string where a number belongs: OK must show a message, write no file and
                    // leave DialogResult at None, so the dialog stays open.
                    text.Text = good.Replace("\"SaveSampleTimeSecond\": 20", "\"SaveSampleTimeSecond\": \"abc\"");
                    refused = ClickOK(form);
                    Assert.NotNull(refused);
                    Assert.False(File.Exists(file));
                    Assert.Equal(DialogResult.None, form.DialogResult);

                    text.Text = good.Replace("1.0,", "0.5,");
                    Assert.Null(ClickOK(form));
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                }

                ConfigValue saved = ConfigValue.InitConfig(file);
                Assert.Equal(20, saved.SaveSampleTimeSecond);
                Assert.Equal(0.5, saved.cardInfos[0].threashold[0][0]);
                // OK also replaces the live MainForm.configValue, not only the file.
                Assert.Equal(20, MainForm.configValue.SaveSampleTimeSecond);
            }
            finally
            {
                MainForm.configValue = original;
            }
        }

        [Fact]
        public void AMissingOrInvalidFileGivesDefaultsAndKeepsThePathForSaving()
        {
            string file = Path.GetFullPath("BrokenConfig.json");
            File.WriteAllText(file, "{ not json");
            int errors = LogStorage.Logs.Count(LogLevel.Error);

            ConfigValue config = ConfigValue.InitConfig(file);

            Assert.Equal(errors + 1, LogStorage.Logs.Count(LogLevel.Error));
            Assert.Equal(15, config.SaveSampleTimeSecond);
            Assert.Empty(config.cardInfos);
            // Saving goes to the broken file's own path, and a password containing a comma must
            // come back unchanged.
            config.IOCardPort = 50001;
            config.InflexDBServers.Password = "a,b";
            config.SaveConfig();
            Assert.Equal(50001, ConfigValue.InitConfig(file).IOCardPort);
            Assert.Equal("a,b", ConfigValue.InitConfig(file).InflexDBServers.Password);

            File.Delete(file);
            // A missing file still records its path in m_FileName, so a later SaveConfig can
            // create it.
            Assert.Equal(file, ConfigValue.InitConfig(file).m_FileName);
        }
    }
}
