/*
 * Reads the local winners file, decrypts it with Blowfish CBC and parses it into a TicksVO exposed
 * through the public Ticks field. WasSuccessful reports the outcome. Unlike the other load
 * commands, a failed disk read leaves Ticks null and WasSuccessful false, so callers check both
 * after completion.
 */
using Altetia.AssetManagement;
using Altetia.Command;
using DRAVAVAN.Lotto.Data;
using System;
using System.Text;
using UnityEngine;

namespace DRAVAVAN.Lotto.Command
{
    public class LoadWinnersDataCommand : AbstractCommand
    {
        /// <summary>
        /// Stays null unless the decrypted JSON is non-empty. It can be partly filled if parsing
        /// threw.
        /// </summary>
        public TicksVO Ticks;
        /// <summary>
        /// True when the read succeeded, even if the file held no data. It is set to false only by
        /// a read failure or a parse exception.
        /// </summary>
        public bool WasSuccessful;

        private LoadFilesFromDiskCommand m_LoadFilesCommand;
        private string m_FilePath;

        // CONSTRUCTOR
		public LoadWinnersDataCommand() : base()
		{
		}

        // DISPOSE
        protected override void DisposeSelf()
        {
            if (m_LoadFilesCommand != null)
            {
                m_LoadFilesCommand.Dispose();
                m_LoadFilesCommand = null;
            }

            base.DisposeSelf();
        }

        // COMMAND
        protected override void ExecuteActual()
        {
            m_FilePath = AppContent.Instance.GetLocalWinnersDataFilePath();

            m_LoadFilesCommand = new LoadFilesFromDiskCommand(m_FilePath);
            m_LoadFilesCommand.OnComplete += HandleLoadFileCommandComplete;
            m_LoadFilesCommand.Execute();
        }

        // HANDLERS
        private void HandleLoadFileCommandComplete(object sender, EventArgs e)
        {
            if (m_LoadFilesCommand.WasSuccessful)
            {
                WasSuccessful = true;

                byte[] pendingData = m_LoadFilesCommand.GetFileData(m_FilePath);
                if (pendingData != null)
                {
                    // Decrypt and build local ticks data
                    Blowfish bf = new Blowfish(Encoding.UTF8.GetBytes("FILE_ENCRYPTION_KEY"));
                    byte[] keyData = Encoding.UTF8.GetBytes(m_FilePath);
                    int maxKeyLength = 8;
                    byte[] buffer = new byte[maxKeyLength];
                    for (int i=0; i<maxKeyLength; ++i)
                    {
                        buffer[i] = keyData[i];
                    }

                    bf.IV = buffer;
                    byte[] decryptedBytes = bf.Decrypt_CBC(pendingData);
                    bf = null;

                    string jsonString = Encoding.UTF8.GetString(decryptedBytes);
                    if (!string.IsNullOrEmpty(jsonString))
                    {
                        try
                        {
                            // Assigned inside the try, so a parse failure still leaves Ticks set;
                            // WasSuccessful is the value to go by.
                            Ticks = new TicksVO();
                            Ticks.Serialization.DeserializeFromJSONString(jsonString);
                        }
                        catch (Exception)
                        {
                            WasSuccessful = false;
                        }
                    }
                }
            }
            else
            {
                WasSuccessful = false;
            }

            m_LoadFilesCommand.Dispose();
            m_LoadFilesCommand = null;

            CompleteCommand();
        }
    }
}
