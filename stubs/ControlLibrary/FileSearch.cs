// Stand-in for the maker's ControlLibrary, written from its callers in SvgConvert.
using System.IO;

namespace ControlLibrary
{
    /// <summary>
    /// Reports the full path of each file in a folder that matches a pattern (Windows wildcards),
    /// and in every subfolder when recursive. Folders it may not read are passed over.
    /// </summary>
    public class FileSearch
    {
        private readonly bool _recursive;
        private readonly ManualResetEventSlim _running = new ManualResetEventSlim(true);

        public CancellationTokenSource Cts { get; } = new CancellationTokenSource();

        public FileSearch(bool recursive)
        {
            _recursive = recursive;
        }

        /// <summary>
        /// While paused, the search waits before its next report.
        /// </summary>
        public void Paused(bool paused)
        {
            if (paused)
            {
                _running.Reset();
            }
            else
            {
                _running.Set();
            }
        }

        /// <summary>
        /// Ends quietly once Cts is cancelled; what was reported before stays reported.
        /// </summary>
        public Task SearchAsync(DirectoryInfo folder, string pattern, IProgress<string> progress)
        {
            return Task.Run(() =>
            {
                var options = new EnumerationOptions
                {
                    RecurseSubdirectories = _recursive,
                    IgnoreInaccessible = true,
                    MatchType = MatchType.Win32,
                };
                try
                {
                    foreach (string file in Directory.EnumerateFiles(folder.FullName, pattern, options))
                    {
                        _running.Wait(Cts.Token);
                        progress.Report(file);
                    }
                }
                catch (OperationCanceledException)
                {
                }
            });
        }
    }
}
