/*
 * Writes a PartialWinStorageVO to the local partial-win file through the same JSON and Blowfish
 * CBC steps as the other save commands. The VO's RequiresSave flag is cleared only when the write
 * succeeds, so a failed save leaves it set.
 */
using Altetia.AssetManagement;
using Altetia.Command;
using DRAVAVAN.Lotto.Data;
using System;
using System.Text;
using UnityEngine;

namespace DRAVAVAN.Lotto.Command
{
    public class SaveLocalPartialWinsCommand : AbstractCommand
    {
        public bool WasSuccessful;
        private SaveFilesToDiskCommand m_SaveFilesCommand;
        private string m_FilePath;
        /// <summary>
        /// Store owned by the caller. This command changes only its RequiresSave flag.
        /// </summary>
        private PartialWinStorageVO m_PartialWinDataVO;

        // CONSTRUCTOR
		public SaveLocalPartialWinsCommand(PartialWinStorageVO _vo) : base()
		{
            m_PartialWinDataVO = _vo;
		}

        // DISPOSE
        protected override void DisposeSelf()
        {
            if (m_SaveFilesCommand != null)
            {
                m_SaveFilesCommand.Dispose();
                m_SaveFilesCommand = null;
            }

            base.DisposeSelf();
        }

        // COMMAND
        protected override void ExecuteActual()
        {
            m_FilePath = AppContent.Instance.GetLocalPartialWinFilePath();

            // Json string it and stick it in a byte array - prepare for encryption
            string jsonString = m_PartialWinDataVO.Serialization.SerializeToJSONString();
            byte[] byteArrayToEncrypt = Encoding.UTF8.GetBytes(jsonString);

            // Encrypt the byteArray
            string password = "FILE_ENCRYPTION_KEY";
            Blowfish bf = new Blowfish(Encoding.UTF8.GetBytes(password));
            // The IV derives from the path, as in LoadLocalPartialWinsCommand, so both commands
            // must resolve the same GetLocalPartialWinFilePath.
            byte[] keyData = Encoding.UTF8.GetBytes(m_FilePath);
            int maxKeyLength = 8;
            byte[] buffer = new byte[maxKeyLength];
            for (int i=0; i<maxKeyLength; ++i)
            {
                buffer[i] = keyData[i];
            }

            bf.IV = buffer;
            byteArrayToEncrypt = bf.Encrypt_CBC(byteArrayToEncrypt);
            bf = null;

            m_SaveFilesCommand = new SaveFilesToDiskCommand(m_FilePath, byteArrayToEncrypt);
            m_SaveFilesCommand.OnComplete += HandleSaveFileCommandComplete;
            m_SaveFilesCommand.Execute();
        }

        // HANDLERS
        private void HandleSaveFileCommandComplete(object sender, EventArgs e)
        {
            WasSuccessful = m_SaveFilesCommand.WasSuccessful;

            m_SaveFilesCommand.Dispose();
            m_SaveFilesCommand = null;

            if (WasSuccessful)
            {
                m_PartialWinDataVO.RequiresSave = false;
            }

            CompleteCommand();
        }
    }
}
