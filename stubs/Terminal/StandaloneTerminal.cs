// Stand-in for a standalone access terminal and its SDK (a COM library that cannot be had here).
// STDDevComm (007) drives it. A terminal is found by its address and lives for the process; it
// stores what it is given: options, numbered info values, record tables and files. It raises
// events only for what happens at it: a door it unlocks, and the actions of a person standing at
// it (Punch, SwipeCard, PlaceFinger), which a run or a test performs. It refuses a connection to an
// address that is not a dotted IPv4 address, and one with a password other than its COMKey option.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace OBMEVAN.Stubs.Terminal
{
    /// <summary>An event of the terminal: its kind ("card", "alarm", "transaction", "door", "verify", "finger", "enroll") and values.</summary>
    public class TerminalEvent
    {
        public string Kind;
        public object[] Values;
    }

    public class StandaloneTerminal
    {
        private static readonly Dictionary<string, StandaloneTerminal> terminals = new Dictionary<string, StandaloneTerminal>();
        private readonly Dictionary<string, List<Dictionary<string, string>>> tables = new Dictionary<string, List<Dictionary<string, string>>>(StringComparer.OrdinalIgnoreCase);
        private readonly List<TerminalEvent> pending = new List<TerminalEvent>();
        private string enrollPin;
        private int enrollFinger = -1;
        private bool identifying;

        public string Address { get; private set; }
        public bool Connected { get; private set; }
        public Dictionary<string, string> Options { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<int, int> Info { get; } = new Dictionary<int, int>();
        public Dictionary<string, byte[]> Files { get; } = new Dictionary<string, byte[]>();
        public bool EventsRegistered { get; set; }

        /// <summary>Events are handed on while the terminal is connected and its events are registered.</summary>
        public event Action<TerminalEvent> EventRaised;

        public static StandaloneTerminal At(string address)
        {
            lock (terminals)
            {
                StandaloneTerminal terminal;
                if (!terminals.TryGetValue(address ?? "", out terminal))
                {
                    terminal = new StandaloneTerminal { Address = address ?? "" };
                    terminals.Add(terminal.Address, terminal);
                }
                return terminal;
            }
        }

        /// <summary>The addresses of the terminals that are connected.</summary>
        public static List<string> ConnectedAddresses()
        {
            lock (terminals)
            {
                return terminals.Values.Where(t => t.Connected).Select(t => t.Address).ToList();
            }
        }

        /// <summary>A terminal at a dotted IPv4 address; one whose "COMKey" option is set takes only that password.</summary>
        public bool Connect(int password)
        {
            string key;
            IPAddress ip;
            if (!IPAddress.TryParse(Address, out ip) || ip.AddressFamily != AddressFamily.InterNetwork || Address.Split('.').Length != 4)
            {
                return false;
            }
            if (Options.TryGetValue("COMKey", out key) && key != "0" && key != password.ToString())
            {
                return false;
            }
            Connected = true;
            return true;
        }

        public void Disconnect()
        {
            Connected = false;
            EventsRegistered = false;
            pending.Clear();
        }

        public List<Dictionary<string, string>> Rows(string table)
        {
            List<Dictionary<string, string>> rows;
            if (!tables.TryGetValue(table, out rows))
            {
                rows = new List<Dictionary<string, string>>();
                tables.Add(table, rows);
            }
            return rows;
        }

        /// <summary>Adds a record, replacing the one with the same values in the key fields.</summary>
        public void Put(string table, Dictionary<string, string> record, params string[] keys)
        {
            List<Dictionary<string, string>> rows = Rows(table);
            rows.RemoveAll(r => keys.Length > 0 && keys.All(k => r.ContainsKey(k) && record.ContainsKey(k) && r[k] == record[k]));
            rows.Add(record);
        }

        public void ClearAll()
        {
            tables.Clear();
        }

        public void Queue(string kind, params object[] values)
        {
            if (Connected && EventsRegistered)
            {
                pending.Add(new TerminalEvent { Kind = kind, Values = values });
            }
        }

        /// <summary>Hands on the events that occurred since the last call; returns how many.</summary>
        public int RaiseEvents()
        {
            List<TerminalEvent> events = new List<TerminalEvent>(pending);
            pending.Clear();
            foreach (TerminalEvent e in events)
            {
                EventRaised?.Invoke(e);
            }
            return events.Count;
        }

        public void StartEnroll(string pin, int finger)
        {
            enrollPin = pin;
            enrollFinger = finger;
            identifying = false;
        }

        public void StartIdentify()
        {
            enrollPin = null;
            identifying = true;
        }

        public void CancelOperation()
        {
            enrollPin = null;
            identifying = false;
        }

        // What a person at the terminal does.

        /// <summary>A user verifies (verifyMethod) and punches in a state; the terminal logs it.</summary>
        public void Punch(string pin, int verifyMethod, int state)
        {
            DateTime t = DateTime.Now;
            Rows("attlog").Add(new Dictionary<string, string>
            {
                { "Pin", pin }, { "Time", t.ToString("yyyy-MM-dd HH:mm:ss") }, { "Verify", verifyMethod.ToString() }, { "State", state.ToString() }
            });
            int userId;
            Queue("verify", int.TryParse(pin, out userId) ? userId : 0);
            Queue("transaction", pin, 0, state, verifyMethod, t);
        }

        public void SwipeCard(int cardNumber)
        {
            Queue("card", cardNumber);
        }

        /// <summary>
        /// A finger on the sensor: while enrolling, the template is stored for the user; while
        /// identifying, the user whose template it is punches in.
        /// </summary>
        public void PlaceFinger(string template)
        {
            Queue("finger", 100);
            if (enrollPin != null)
            {
                Put("fingerprint", new Dictionary<string, string>
                {
                    { "Pin", enrollPin }, { "FingerID", enrollFinger.ToString() }, { "Valid", "1" }, { "Template", template }
                }, "Pin", "FingerID");
                Queue("enroll", enrollPin, enrollFinger, 0, template.Length);
                enrollPin = null;
            }
            else if (identifying)
            {
                Dictionary<string, string> match = Rows("fingerprint").FirstOrDefault(r => r["Template"] == template);
                if (match != null)
                {
                    Punch(match["Pin"], 1, 0);
                }
                else
                {
                    Queue("alarm", 34, 0, 1);
                }
            }
        }

        /// <summary>The door lock: 0 closes, other values open.</summary>
        public void Unlock(int seconds)
        {
            Options["DoorState"] = seconds == 0 ? "0" : "1";
            Queue("door", seconds == 0 ? 4 : 1);
        }
    }
}
