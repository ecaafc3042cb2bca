using System;
using System.Diagnostics;
using System.IO;
namespace TransportLibrary
{
    /// <summary>
    /// Process-wide trace writer shared by all transports; one file at a time, rolled to a numbered
    /// file once it reaches 512 KB.
    /// </summary>
    class Diagnostics
    {
        #region Member Variables

        readonly private object _lockObject = new object();
        
        static private readonly object _instanceLock = new object();

        static private volatile Diagnostics _currentInstance;

        private Stream _stream;
        private StreamWriter _streamWriter;

        private int _fileNameCounter = 0;
        private string _pathOfFile;

        private string _txtFileName;

        #endregion

        #region Properties

        public static Diagnostics Instance
        {
            get
            {
                // Double-checked lock; volatile keeps other threads from seeing a partly built
                // instance.
                if (null == _currentInstance)
                {
                    lock (_instanceLock)
                    {
                        if (null == _currentInstance)
                            _currentInstance = new Diagnostics();
                    }
                }
                return _currentInstance;
            }
        }

        #endregion


        private Diagnostics()
        {

        }
        #region Methods

        /// <summary>
        /// Checks the size of the file in KBs.
        /// </summary>
        /// <param name="filePath">The complete path of the file</param>
        /// <returns>Size of the file in KBs.</returns>
        private long CheckFileSize(string filePath)
        {
            try
            {
                // Integer division, so the size only counts whole kilobytes; a 1023-byte file
                // reports 0.
                long kilobytes_file_size = (new FileInfo(filePath).Length) / 1024;
                return kilobytes_file_size;
            }
            catch (System.Exception exception)
            {
                throw new TransportLibraryException(exception.Message);
            }
        }

        /// <summary>
        /// Gets the name of the log file to which the trace has to go. Actually the application base directory is used to get the path. 
        /// When deploying this code the path has to be set appropriately.
        /// </summary>
        /// <param name="threadName">Name of the calling thread.</param>
        /// <returns>The complete path+ filename of the trace file where the string to be logged has to be written.</returns>
        private string GetFileName(string threadName)
        {
            try
            {
                string dirPath = AppDomain.CurrentDomain.BaseDirectory;
                string folderName = "Tracing";
                string newDirPath = dirPath + folderName;

                if (!Directory.Exists(newDirPath))
                {
                    Directory.CreateDirectory(newDirPath);
                }
                // hh is a 12-hour clock, so the tt AM/PM part is what keeps morning and evening
                // names apart.
                string date = string.Format("{0:yyyy-MM-dd_hh-mm-ss-tt}", DateTime.Now);

                _txtFileName = string.Format("Log {0} {1} {2}.txt", threadName, Process.GetCurrentProcess().ProcessName, date);

                string fileName = "\\" + _txtFileName;
                return newDirPath + fileName;
            }
            catch (System.Exception exception)
            {
                throw new TransportLibraryException(exception.Message);
            }
        }

        /// <summary>
        /// If the file exceeds a size in KB, a new file has to get created. The name of the new file is obtained by this function 
        /// which prefixes the current file name with the given file number.
        /// </summary>
        /// <param name="threadName">string containing the name of the caller thread</param>
        /// <param name="fileNumber">Number of the new log file</param>
        /// <returns>A new name for the new log file is returned.</returns>
        private string GetNewFileName(string threadName, int fileNumber)
        {
            try
            {
                string dirPath = AppDomain.CurrentDomain.BaseDirectory;
                string folderName = "Tracing";
                string newDirPath = dirPath + folderName;

                if (!Directory.Exists(newDirPath))
                {
                    Directory.CreateDirectory(newDirPath);
                }
                
                // The number is put in front of the first file's name, for example 2_Log ... .txt
                // for the second rollover.
                string txtFileName = fileNumber.ToString() + "_" + _txtFileName;

                return newDirPath + "\\" + txtFileName;
            }
            catch (System.Exception exception)
            {
                throw new TransportLibraryException(exception.Message);
            }
        }


        /// <summary>
        /// Writes a string to the stream opened.
        /// </summary>
        /// <param name="message">The string to be written to the log file.</param>
        private void WriteLog(string message)
        {
            lock (_lockObject)
            {
                _streamWriter.Write(DateTime.Now.ToString() + ":" + message);
                _streamWriter.Write(Environment.NewLine);
                _streamWriter.Flush();
            }
        }

        private void WriteLog(byte[] buffer)
        {
            lock (_lockObject)
            {
                // The byte array is written as hex pairs separated by dashes.
                _streamWriter.Write(DateTime.Now.ToString() + ":" + BitConverter.ToString(buffer));
                _streamWriter.Write(Environment.NewLine);
                _streamWriter.Flush();
            }
        }

        /// <summary>
        /// Writes a byte array to the log file, opening the file and rolling over to a new file when the size limit is reached.
        /// </summary>
        /// <param name="threadName">Name of the calling thread.</param>
        /// <param name="buffer">The data to be written to the log file.</param>
        /// <returns>bool value signifying success of the operation.</returns>
        public bool WriteByteArrayToLogFile(string threadName, byte[] buffer)
        {
            try
            {
                lock (_lockObject)
                {
                    if (string.IsNullOrEmpty(_pathOfFile))
                    {
                        _pathOfFile = GetFileName(threadName);
                    }

                    // Opens the writer lazily after a DestroyWriters; the file is created in
                    // append mode, so an existing file is extended.
                    if (_stream == null && _streamWriter == null)
                    {
                        _stream = new FileStream(_pathOfFile, FileMode.Append);
                        _streamWriter = new StreamWriter(_stream);
                    }

                    // If the file was deleted while open, a new stream is opened over the old one
                    // without closing the old handle.
                    if (!File.Exists(_pathOfFile))
                    {
                        lock (_lockObject)
                        {
                            _stream = new FileStream(_pathOfFile, FileMode.Append);
                            _streamWriter = new StreamWriter(_stream);
                        }
                        WriteLog(buffer);
                    }
                    else
                    {
                        // Roll over at 512 KB: the counter moves on, the old writer is closed and
                        // the new numbered file is opened before writing.
                        if (CheckFileSize(_pathOfFile) >= 512)
                        {
                            _fileNameCounter++;
                            _pathOfFile = GetNewFileName(threadName, _fileNameCounter);
                            this.DestroyWriters();
                            lock (_lockObject)
                            {
                                _stream = new FileStream(_pathOfFile, FileMode.Append);
                                _streamWriter = new StreamWriter(_stream);
                            }
                        }
                        WriteLog(buffer);
                    }
                }
            }
            catch (Exception exception)
            {
                throw new TransportLibraryException(exception.Message);
            }
            return true;
        }

        /// <summary>
        /// Writes a string to the log file, opening the file and rolling over to a new file when the size limit is reached.
        /// </summary>
        /// <param name="threadName">Name of the calling thread.</param>
        /// <param name="message">The message to be written to the log file.</param>
        /// <returns>bool value signifying success of the operation.</returns>
        public bool WriteStringToLogFile(string threadName, string message)
        {
            try
            {
                // The checks run while holding _lockObject, so concurrent callers from
                // different threads do not race on the stream fields.
                lock (_lockObject)
                {
                    if (string.IsNullOrEmpty(_pathOfFile))
                    {
                        _pathOfFile = GetFileName(threadName);
                    }

                    if (_stream == null && _streamWriter == null)
                    {
                        _stream = new FileStream(_pathOfFile, FileMode.Append);
                        _streamWriter = new StreamWriter(_stream);
                    }

                    if (!File.Exists(_pathOfFile))
                    {
                        _stream = new FileStream(_pathOfFile, FileMode.Append);
                        _streamWriter = new StreamWriter(_stream);
                        WriteLog(message);
                    }
                    else
                    {
                        if (CheckFileSize(_pathOfFile) >= 512)
                        {
                            _fileNameCounter++;
                            _pathOfFile = GetNewFileName(threadName, _fileNameCounter);
                            this.DestroyWriters();
                            _stream = new FileStream(_pathOfFile, FileMode.Append);
                            _streamWriter = new StreamWriter(_stream);
                        }
                        WriteLog(message);
                    }
                }
            }
            catch (System.Exception exception)
            {
                throw new TransportLibraryException(exception.Message);
            }
            return true;
        }

        /// <summary>
        /// Closes the stream writer and the stream used by it.
        /// </summary>
        public void DestroyWriters()
        {
            try
            {
                lock (_lockObject)
                {
                    if (_streamWriter != null)
                        _streamWriter.Close();
                    if (_stream != null)
                        _stream.Close();
                    _streamWriter = null;
                    _stream = null;
                }
            }
            catch (System.Exception exception)
            {
                throw new TransportLibraryException(exception.Message);
            }
        }
        #endregion
    }
}
