/*
 * Waits for an internet connection, records a tracking event, then reads and decrypts the local
 * user data file. The JSON is parsed into a LocalUserVO and stored on
 * AppContent.Instance.PendingLocalLoadUserData. While offline, ExecuteActual reschedules itself
 * every 5 seconds, so the command does not complete until a connection is seen.
 * SaveLocalUserDataCommand writes the same field back to the same path with the same cipher setup.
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
    public class LoadLocalUserDataCommand : AbstractCommand
    {
        private LoadFilesFromDiskCommand m_LoadFilesCommand;
        private string m_FilePath;

        // CONSTRUCTOR
		public LoadLocalUserDataCommand() : base()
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
            if (!InternetConnectionManager.Instance.IsConnectedToInternet)
            {
                // Schedules this same method again in 5 seconds and returns without starting the
                // load. Nothing here limits the number of retries.
                InternetConnectionManager.Instance.UpdateHandle.CallLaterSeconds(5, ExecuteActual);
                return;
            }

            AppContent.Instance.TrackingManager.TrackEvent("LoadLocalUser", null, DRAVAVAN.Lotto.Data.TrackingConstants.SDK_LOTTO_SET);
            m_FilePath = AppContent.Instance.GetLocalUserDataFilePath();

            m_LoadFilesCommand = new LoadFilesFromDiskCommand(m_FilePath);
            m_LoadFilesCommand.OnComplete += HandleLoadFileCommandComplete;
            m_LoadFilesCommand.Execute();
        }

        // HANDLERS
        private void HandleLoadFileCommandComplete(object sender, EventArgs e)
        {
            byte[] pendingData = m_LoadFilesCommand.GetFileData(m_FilePath);

            // A fresh VO is published even when no file exists, so PendingLocalLoadUserData is
            // non-null after completion.
            LocalUserVO resultVO = new LocalUserVO();
            if (pendingData != null)
            {
                // Decrypt and build local user data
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
                        resultVO.Serialization.DeserializeFromJSONString(jsonString);
                        // Logged only when deserialization did not throw.
                        Debug.Log("<color=#0080ff>Local User Data Found</color>");
                    }
                    catch (Exception) { }
                }
            }

            AppContent.Instance.PendingLocalLoadUserData = resultVO;
            m_LoadFilesCommand.Dispose();
            m_LoadFilesCommand = null;

            CompleteCommand();
        }
    }
}
