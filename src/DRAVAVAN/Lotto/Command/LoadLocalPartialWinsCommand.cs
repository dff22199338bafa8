/*
 * Loads the partial-win store from its local file and parses the JSON into a PartialWinStorageVO.
 * It decrypts with the same Blowfish CBC scheme as the other local-file commands, with the IV
 * taken from the first 8 bytes of the UTF-8 path. The result is assigned to
 * AppContent.Instance.LastPartialWinStorage on every path that reaches completion, even when the
 * file is missing or cannot be parsed.
 */
using Altetia.AssetManagement;
using Altetia.Command;
using Altetia.Util;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Net;
using System;
using System.Text;
using UnityEngine;

namespace DRAVAVAN.Lotto.Command
{
    public class LoadLocalPartialWinsCommand : AbstractCommand
    {
        private LoadFilesFromDiskCommand m_LoadFilesCommand;
        private string m_FilePath;
        /// <summary>
        /// Created fresh on each load, so a missing file yields an empty store rather than null.
        /// </summary>
        private PartialWinStorageVO m_PartialWinDataVO;

        // CONSTRUCTOR
		public LoadLocalPartialWinsCommand() : base()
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
            m_FilePath = AppContent.Instance.GetLocalPartialWinFilePath();

            m_LoadFilesCommand = new LoadFilesFromDiskCommand(m_FilePath);
            m_LoadFilesCommand.OnComplete += HandleLoadFileCommandComplete;
            m_LoadFilesCommand.Execute();
        }

        // HANDLERS
        private void HandleLoadFileCommandComplete(object sender, EventArgs e)
        {
            byte[] pendingData = m_LoadFilesCommand.GetFileData(m_FilePath);

            m_PartialWinDataVO = new PartialWinStorageVO();
            if (pendingData != null)
            {
                // Decrypt and build local user data
                Blowfish bf = new Blowfish(Encoding.UTF8.GetBytes("FILE_ENCRYPTION_KEY"));
                byte[] keyData = Encoding.UTF8.GetBytes(m_FilePath);
                int maxKeyLength = 8;
                byte[] buffer = new byte[maxKeyLength];
                // Copies 8 path bytes into the IV. SaveLocalPartialWinsCommand builds the same IV
                // from the same path, which is what lets this command decrypt what that one wrote.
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
                    // Parse errors are ignored, and the store handed on is whatever
                    // deserialization left in it.
                    try
                    {
                        m_PartialWinDataVO.Serialization.DeserializeFromJSONString(jsonString);
                    }
                    catch (Exception) { }
                }
            }

            m_LoadFilesCommand.Dispose();
            m_LoadFilesCommand = null;

            AppContent.Instance.LastPartialWinStorage = m_PartialWinDataVO;
            CompleteCommand();
        }
    }
}
