/*
 * Runs the save, load and delete file commands against a per-test temporary data folder. The
 * checks are that each command finishes asynchronously, that a load with one missing file fails as
 * a whole, and what a folder delete leaves behind.
 */
using System;
using System.IO;
using Altetia.AssetManagement;
using Altetia.Command;
using UnityEngine;
using Xunit;

namespace Lotto.Tests
{
    [Collection("Engine")]
    public class FileCommandTests : IDisposable
    {
        private readonly FrameworkTestScope m_Scope = new FrameworkTestScope();

        public void Dispose()
        {
            m_Scope.Dispose();
        }

        /// <summary>
        /// Execute must leave the command EXECUTING. The helper then steps frames for up to 5 s
        /// until the command is COMPLETE, and fails the test if it is not.
        /// </summary>
        private static void Run(AbstractFileSystemInteractionCommand _command)
        {
            _command.Execute();
            // The work runs on a worker thread and completes on a later frame.
            Assert.Equal(CommandStateEnum.EXECUTING, _command.State);
            Assert.True(StandInPlayer.RunUntil(() => _command.State == CommandStateEnum.COMPLETE, 5f));
        }

        [Fact]
        public void FilesAreSavedLoadedAndDeletedOffTheMainThread()
        {
            string folder = Path.Combine(m_Scope.DataFolder, "files");
            string file = Path.Combine(folder, "sub", "a.bin");
            string missing = Path.Combine(folder, "missing.bin");

            // The "sub" folder does not exist yet, so a successful save shows that the command
            // creates missing parent directories.
            var save = new SaveFilesToDiskCommand(file, new byte[] { 1, 2, 3 });
            Run(save);
            Assert.True(save.WasSuccessful);

            var load = new LoadFilesFromDiskCommand(file);
            Run(load);
            Assert.True(load.WasSuccessful);
            Assert.Equal(new byte[] { 1, 2, 3 }, load.GetFileData(file));

            var loadMissing = new LoadFilesFromDiskCommand(file, missing);
            // One missing path fails the whole load: the exception belongs to the missing file,
            // and even the file that exists returns no data.
            Run(loadMissing);
            Assert.False(loadMissing.WasSuccessful);
            Assert.IsType<FileNotFoundException>(loadMissing.Exception);
            Assert.Null(loadMissing.GetFileData(file));

            var delete = new DeleteFilesOrFoldersFromDiskCommand(folder);
            Run(delete);
            Assert.True(delete.WasSuccessful);
            Assert.False(File.Exists(file));
            // Deleting the folder removes the file, while the emptied subfolder remains, as this
            // assertion pins.
            Assert.True(Directory.Exists(Path.Combine(folder, "sub")));
        }
    }
}
