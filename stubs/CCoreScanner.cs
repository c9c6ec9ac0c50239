// Stand-in for the scanner driver's COM interop and the scanners behind it, which these
// machines lack. Attach and Trigger play the device's part, for the example and tests alone.
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace CoreScanner
{
    public delegate void BarcodeEventDelegate(short eventType, ref string pscanData);

    public class CCoreScanner
    {
        static readonly List<string> attached = new List<string>();
        // open connections, each with whether it is subscribed to barcode events
        static readonly ConcurrentDictionary<CCoreScanner, bool> open = new ConcurrentDictionary<CCoreScanner, bool>();

        public event BarcodeEventDelegate BarcodeEvent;

        public static void Attach(string name)
        {
            attached.Add(name);
        }

        public static void Trigger(string data)
        {
            foreach (var connection in open)
            {
                string scanData = data;
                if (connection.Value)
                    connection.Key.BarcodeEvent?.Invoke(1, ref scanData);
            }
        }

        /// <summary>
        /// This stub ignores every argument and always reports success, whereas the real driver
        /// opens only the requested scanner types and can return an error status.
        /// </summary>
        public void Open(int appHandle, short[] sfScannerTypes, short lengthOfScannerTypes, out int status)
        {
            open[this] = false;
            status = 0;
        }

        public void GetScanners(out short numberOfScanners, int[] sfScannerIDList, out string outXML, out int status)
        {
            string xml = "";
            for (int i = 0; i < attached.Count; i++)
            {
                sfScannerIDList[i] = i + 1;
                xml += "<scanner><scannerID>" + (i + 1) + "</scannerID><name>" + attached[i] + "</name></scanner>";
            }
            numberOfScanners = (short)attached.Count;
            outXML = "<scanners>" + xml + "</scanners>";
            status = open.ContainsKey(this) ? 0 : 1;
        }

        public void ExecCommand(int opcode, ref string inXML, out string outXML, out int status)
        {
            outXML = "";
            // Any opcode other than these two fails with status 1 and empty output in this stub,
            // unlike the real driver, which accepts many more commands.
            status = open.ContainsKey(this) && (opcode == 1001 || opcode == 1002) ? 0 : 1;
            if (status == 0)
                open[this] = opcode == 1001;
        }

        public void Close(int appHandle, out int status)
        {
            status = open.TryRemove(this, out _) ? 0 : 1;
        }
    }
}
