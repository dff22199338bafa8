/*
 * Reads the stored environment override from disk, decrypts it with Blowfish in CBC mode and
 * parses the JSON into an EnvironmentVO. It then compares that value with the environment the app
 * is running in. When the stored value is set and differs, a warning dialog asks the user what to
 * do. YES adopts the stored value. NO overwrites the file with the current environment through
 * SaveLocalEnvironmentCommand, without a restart. The command completes only after one of these
 * paths ends, so anything waiting on it waits until the user answers.
 */
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.Util;
using DRAVAVAN.Lotto.Data;
using System;
using System.Text;
using UnityEngine;

namespace DRAVAVAN.Lotto.Command
{
    public class LoadLocalEnvironmentCommand : AbstractCommand
    {
        /// <summary>
        /// Child load command, kept in a field so DisposeSelf can dispose it if this command is
        /// torn down before the read finishes.
        /// </summary>
        private LoadFilesFromDiskCommand m_LoadFilesCommand;
        private string m_FilePath;
        /// <summary>
        /// Holds the parsed file contents and stays as constructed when the file is missing or
        /// unreadable. HandleNo reuses it as the data to write back.
        /// </summary>
        private EnvironmentVO m_EnvironmentVO;
        /// <summary>
        /// Set only on the NO path and disposed in HandleSaveFileComplete.
        /// </summary>
        private SaveLocalEnvironmentCommand m_SaveCommand;

        // CONSTRUCTOR
		public LoadLocalEnvironmentCommand() : base()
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
            m_FilePath = AppContent.Instance.GetLocalEnvironmentFilePath();

            m_LoadFilesCommand = new LoadFilesFromDiskCommand(m_FilePath);
            m_LoadFilesCommand.OnComplete += HandleLoadFileCommandComplete;
            m_LoadFilesCommand.Execute();
        }

        // HANDLERS
        private void HandleLoadFileCommandComplete(object sender, EventArgs e)
        {
            byte[] pendingData = m_LoadFilesCommand.GetFileData(m_FilePath);

            m_EnvironmentVO = new EnvironmentVO();
            // Null data means nothing was read, so the command moves on to the environment check
            // with the VO as constructed.
            if (pendingData != null)
            {
                // Decrypt and build environment
                Blowfish bf = new Blowfish(Encoding.UTF8.GetBytes("FILE_ENCRYPTION_KEY"));
                // The IV is the first 8 bytes of the UTF-8 file path, built the same way
                // SaveLocalEnvironmentCommand builds it. The path must therefore encode to at
                // least 8 bytes.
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
                    // A parse exception is discarded. The environment check below then runs on
                    // whatever the VO holds.
                    try
                    {
                        m_EnvironmentVO.Serialization.DeserializeFromJSONString(jsonString);
                    }
                    catch (Exception) { }
                }
            }

            m_LoadFilesCommand.Dispose();
            m_LoadFilesCommand = null;

            // Validate environments are the same
            if (!string.IsNullOrEmpty(m_EnvironmentVO.Environment) &&
                 AppContent.Instance.Environment != m_EnvironmentVO.Environment)
            {
                // The dialog's buttons carry the command forward, so nothing completes it until
                // YES or NO is pressed.
                AppContent.Instance.ShowGenericError(GenericErrorDataVO.Create()
                    .AddHeader("WARNING", false)
                        .AddMessage("Build was compiled for Environment "
                        + AppContent.Instance.Environment
                        + " but is overridden to be "
                        + m_EnvironmentVO.Environment
                        + ".\nDo you wish to use this overridden environment? NOTE: This should ONLY be done for specific testing purposes. No bugs should be logged while using an overridden environment.",
                        false)
                    .AddButton("YES", HandleYes, false)
                        .AddButton("NO", HandleNo, false)
                    , null);
            }
            else
            {
                CompleteCommand();
            }
        }

        private void HandleYes()
        {
            AppContent.Instance.Environment = m_EnvironmentVO.Environment;
            CompleteCommand();
        }

        private void HandleNo()
        {
            // Writes the current environment back so the next load matches it and the dialog does
            // not appear again. The false argument stops the save command from restarting the app.
            m_EnvironmentVO.Environment = AppContent.Instance.Environment;
            m_SaveCommand = new SaveLocalEnvironmentCommand(m_EnvironmentVO, false);
            m_SaveCommand.OnComplete += HandleSaveFileComplete;
            m_SaveCommand.Execute();
        }

        private void HandleSaveFileComplete(object sender, EventArgs e)
        {
            m_SaveCommand.Dispose();
            CompleteCommand();
        }
    }
}
