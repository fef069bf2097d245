// Stand-in for IBM's IBM.WMQ.PCF classes. It keeps queue managers, queues and messages in files
// under MQ_DATA_PATH (see MQ.cs); PCF commands list and create the queue folders there.
using System;
using System.Collections.Generic;
using System.IO;

namespace IBM.WMQ.PCF
{
    public class CMQC
    {
        public const int MQPER_PERSISTENT = 1;
        public const string MQFMT_STRING = "MQSTR   ";
        public const int MQCA_Q_NAME = 2016;
        public const int MQIA_Q_TYPE = 20;
        public const int MQQT_LOCAL = 1;
    }

    public class CMQCFC
    {
        public const int MQCMD_CREATE_Q = 11;
        public const int MQCMD_INQUIRE_Q_NAMES = 18;
        public const int MQCACF_Q_NAMES = 3011;
    }

    public class PCFMessage
    {
        internal int command;
        internal Dictionary<int, object> parameters = new Dictionary<int, object>();

        public PCFMessage(int command)
        {
            this.command = command;
        }

        public void AddParameter(int id, string value)
        {
            parameters[id] = value;
        }

        public void AddParameter(int id, int value)
        {
            parameters[id] = value;
        }

        public string[] GetStringListParameterValue(int id)
        {
            return (string[])parameters[id];
        }
    }

    public class PCFMessageAgent
    {
        private string queuesPath;

        public PCFMessageAgent(string qmName)
        {
            queuesPath = MQStore.QueuesPath(MQStore.RunningQMgrPath(qmName));
        }

        /// <summary>
        /// Disconnect does nothing in this stub, unlike the IBM class, which closes its connection
        /// to the queue manager.
        /// </summary>
        public void Disconnect()
        {
        }

        /// <summary>
        /// Answers MQCMD_INQUIRE_Q_NAMES (name exact or with a trailing '*') and MQCMD_CREATE_Q.
        /// All queues are local.
        /// </summary>
        public PCFMessage[] Send(PCFMessage request)
        {
            object value;
            string name = request.parameters.TryGetValue(CMQC.MQCA_Q_NAME, out value) ? ((string)value).TrimEnd(' ') : "*";
            if (request.command == CMQCFC.MQCMD_INQUIRE_Q_NAMES)
            {
                List<string> names = new List<string>();
                bool local = !request.parameters.TryGetValue(CMQC.MQIA_Q_TYPE, out value) || (int)value == CMQC.MQQT_LOCAL;
                if (local && Directory.Exists(queuesPath))
                {
                    foreach (string dir in Directory.GetDirectories(queuesPath))
                    {
                        string q = Path.GetFileName(dir);
                        if (name.EndsWith("*") ? q.StartsWith(name.Substring(0, name.Length - 1), StringComparison.Ordinal) : q == name)
                            names.Add(q);
                    }
                }
                PCFMessage reply = new PCFMessage(request.command);
                reply.parameters[CMQCFC.MQCACF_Q_NAMES] = names.ToArray();
                return new PCFMessage[] { reply };
            }
            if (request.command == CMQCFC.MQCMD_CREATE_Q)
            {
                string path = Path.Combine(queuesPath, name);
                if (name.Length == 0 || name.Contains("*") || Directory.Exists(path))
                    throw new Exception("Cannot create queue '" + name + "'");
                Directory.CreateDirectory(path);
                return new PCFMessage[] { new PCFMessage(request.command) };
            }
            // Any other command throws here, while the IBM agent passes any PCF command on to the
            // queue manager's command server.
            throw new Exception("PCF command " + request.command + " is not supported");
        }
    }
}
