// Stand-in for IBM's IBM.WMQ classes. It keeps queue managers, queues and messages in files
// under MQ_DATA_PATH (default /tmp/mqm): queue manager NAME is the folder MQ_DATA_PATH/NAME,
// started while the file NAME/running exists; queue Q is the folder NAME/queues/Q; each message
// is one file in it, named so that names sort in put order.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace IBM.WMQ
{
    public class MQC
    {
        public const int MQOO_INPUT_AS_Q_DEF = 1;
        public const int MQOO_OUTPUT = 16;
        public const int MQOO_FAIL_IF_QUIESCING = 8192;
        public const int MQGMO_WAIT = 1;
        public const int MQWI_UNLIMITED = -1;
        public const int MQGMO_CONVERT = 16384;
        public const int MQPMO_SYNCPOINT = 2;
        public const int MQ_MSG_ID_LENGTH = 24;
        public const int MQ_CORREL_ID_LENGTH = 24;
    }

    /// <summary>Finds queue managers and queues in the file store.</summary>
    internal static class MQStore
    {
        /// <summary>The folder of an existing queue manager; throws if there is none.</summary>
        internal static string QMgrPath(string name)
        {
            string root = Environment.GetEnvironmentVariable("MQ_DATA_PATH");
            if (string.IsNullOrEmpty(root))
                root = "/tmp/mqm";
            name = (name ?? "").TrimEnd(' ');
            string path = Path.Combine(root, name);
            if (name.Length == 0 || !Directory.Exists(path))
                throw new Exception("Queue manager '" + name + "' does not exist");
            return path;
        }

        /// <summary>The folder of an existing, started queue manager; throws otherwise.</summary>
        internal static string RunningQMgrPath(string name)
        {
            string path = QMgrPath(name);
            CheckRunning(path);
            return path;
        }

        internal static void CheckRunning(string qmPath)
        {
            if (!File.Exists(Path.Combine(qmPath, "running")))
                throw new Exception("Queue manager '" + Path.GetFileName(qmPath) + "' is not running");
        }

        internal static string QueuesPath(string qmPath)
        {
            return Path.Combine(qmPath, "queues");
        }
    }

    public class MQQueueManager
    {
        private string path;

        public MQQueueManager(string name)
        {
            path = MQStore.RunningQMgrPath(name);
        }

        public void Disconnect()
        {
        }

        public MQQueue AccessQueue(string q, int options)
        {
            return AccessQueue(q, options, null, null, null);
        }

        /// <summary>
        /// Opens queue q. A qmName other than the connected one opens q on that queue manager,
        /// which only has to exist (all queue managers in the store count as one cluster).
        /// </summary>
        public MQQueue AccessQueue(string q, int options, string qmName, string dynamicName, string altUser)
        {
            string qmPath = path;
            if (!string.IsNullOrEmpty(qmName) && qmName.TrimEnd(' ') != Path.GetFileName(path))
                qmPath = MQStore.QMgrPath(qmName);
            string qPath = Path.Combine(MQStore.QueuesPath(qmPath), (q ?? "").TrimEnd(' '));
            if (string.IsNullOrEmpty(q) || !Directory.Exists(qPath))
                throw new Exception("Queue '" + q + "' does not exist");
            return new MQQueue(qmPath, qPath);
        }
    }

    public class MQQueue
    {
        private static int counter;
        private string qmPath;
        private string path;

        internal MQQueue(string qmPath, string path)
        {
            this.qmPath = qmPath;
            this.path = path;
        }

        /// <summary>Writes the message to a temp file and renames it into place.</summary>
        public void Put(MQMessage message, MQPutMessageOptions options)
        {
            string name = DateTime.UtcNow.Ticks.ToString("D19") + "-"
                + Interlocked.Increment(ref counter).ToString("D10") + "-"
                + Process.GetCurrentProcess().Id.ToString("D10");
            string temp = Path.Combine(path, name + ".tmp");
            using (BinaryWriter w = new BinaryWriter(File.Create(temp)))
            {
                w.Write(Id24(message.MessageId));
                w.Write(Id24(message.CorrelationId));
                w.Write(message.Format ?? "");
                w.Write(message.CharacterSet);
                w.Write(message.Persistence);
                w.Write(message.data.Length);
                w.Write(message.data);
            }
            File.Move(temp, Path.Combine(path, name + ".msg"));
        }

        /// <summary>
        /// Takes the oldest message matching the message's MessageId and CorrelationId (all zeros
        /// match any), waiting with MQGMO_WAIT up to WaitInterval (MQWI_UNLIMITED: for ever). A
        /// reader claims a message by creating its lock file exclusively, so only one reader gets
        /// it.
        /// </summary>
        public void Get(MQMessage message, MQGetMessageOptions options)
        {
            Stopwatch waited = Stopwatch.StartNew();
            byte[] msgId = Id24(message.MessageId);
            byte[] correlId = Id24(message.CorrelationId);
            while (true)
            {
                MQStore.CheckRunning(qmPath);
                string[] files = Directory.GetFiles(path, "*.msg");
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files)
                {
                    byte[] bytes;
                    try
                    {
                        bytes = File.ReadAllBytes(file);
                    }
                    catch (IOException)
                    {
                        continue; // taken by another reader
                    }
                    using (BinaryReader r = new BinaryReader(new MemoryStream(bytes)))
                    {
                        byte[] id = r.ReadBytes(24);
                        byte[] correl = r.ReadBytes(24);
                        if (!Matches(msgId, id) || !Matches(correlId, correl))
                            continue;
                        // Claim: only one reader can create the lock file, and the message
                        // file is deleted only by the lock holder.
                        string lockFile = Path.ChangeExtension(file, ".lock");
                        try
                        {
                            File.Open(lockFile, FileMode.CreateNew).Dispose();
                        }
                        catch (IOException)
                        {
                            continue;
                        }
                        try
                        {
                            if (!File.Exists(file))
                                continue; // taken meanwhile
                            File.Delete(file);
                        }
                        finally
                        {
                            File.Delete(lockFile);
                        }
                        message.MessageId = id;
                        message.CorrelationId = correl;
                        message.Format = r.ReadString();
                        int ccsid = r.ReadInt32();
                        if ((options.Options & MQC.MQGMO_CONVERT) == 0)
                            message.CharacterSet = ccsid;
                        message.Persistence = r.ReadInt32();
                        message.data = r.ReadBytes(r.ReadInt32());
                        message.position = 0;
                        return;
                    }
                }
                if ((options.Options & MQC.MQGMO_WAIT) == 0
                    || (options.WaitInterval != MQC.MQWI_UNLIMITED && waited.ElapsedMilliseconds >= options.WaitInterval))
                    throw new Exception("No message available");
                Thread.Sleep(100);
            }
        }

        private static bool Matches(byte[] wanted, byte[] actual)
        {
            bool zero = true;
            bool equal = true;
            for (int i = 0; i < 24; i++)
            {
                zero &= wanted[i] == 0;
                equal &= wanted[i] == actual[i];
            }
            return zero || equal;
        }

        private static byte[] Id24(byte[] id)
        {
            byte[] result = new byte[24];
            if (id != null)
                Array.Copy(id, result, Math.Min(id.Length, 24));
            return result;
        }
    }

    public class MQMessage
    {
        internal byte[] data = new byte[0];
        internal int position;

        public byte[] MessageId { get; set; } = new byte[MQC.MQ_MSG_ID_LENGTH];
        public byte[] CorrelationId { get; set; } = new byte[MQC.MQ_CORREL_ID_LENGTH];
        public string Format { get; set; } = "        ";
        public int CharacterSet { get; set; }
        public int Persistence { get; set; }

        /// <summary>Appends the first length bytes of buffer to the message data.</summary>
        public void Write(byte[] buffer, int length)
        {
            byte[] grown = new byte[data.Length + length];
            Array.Copy(data, grown, data.Length);
            Array.Copy(buffer, 0, grown, data.Length, length);
            data = grown;
        }

        /// <summary>Returns the next count bytes, or fewer when fewer remain.</summary>
        public byte[] Read(int count)
        {
            byte[] result = new byte[Math.Min(count, data.Length - position)];
            Array.Copy(data, position, result, 0, result.Length);
            position += result.Length;
            return result;
        }
    }

    public class MQGetMessageOptions
    {
        public int Options { get; set; }
        /// <summary>Milliseconds that Get with MQGMO_WAIT waits for a message; 0 by default.</summary>
        public int WaitInterval { get; set; }
    }

    public class MQPutMessageOptions
    {
        public int Options { get; set; }
    }
}
