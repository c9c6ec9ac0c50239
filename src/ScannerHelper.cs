/*
 * Wraps a CoreScanner object that the constructor creates and opens, and the finalizer closes.
 * ListScanners returns the scanner list XML. RegisterForBarcodes and UnregisterFromBarcodes send
 * command codes through ExecCommand. Each of these three calls throws when its status code is not
 * STATUS_SUCCESS. BarcodeEventHandler passes scanned data on to BarcodeEvent subscribers.
 */
using System;

namespace POSManager
{
    public partial class ScannerHelper
    {
        public ScannerHelper()
        {
            // Assigned before Open is called, so the field is already set when Open runs.
            scanner = new CoreScanner.CCoreScanner();

            Open();
        }

        #region Core Scanner Lib API

        #region Public Methods

        #region List Scanners(GetScanners)
        public string ListScanners()
        {
            string outXml;
            int opCode;
            short numOfScanners;
            // GetScanners fills this 255-slot buffer, and numOfScanners says how many entries are
            // valid. Only the XML is returned, so the IDs and count are discarded.
            int[] scannerIDs = new int[255];
            scanner.GetScanners(out numOfScanners, scannerIDs, out outXml, out opCode);
            //check the operation result
            if (opCode != STATUS_SUCCESS)
            {
                throw new Exception(String.Format("Error while getting scanners list: {0}", opCode));
            }
            return outXml;
        }
        #endregion
       

        #region Register For Barcodes(subscribe BarcodeEvent command)

        public void RegisterForBarcodes()
        {
            // Unsubscribing sends identical argument XML; only the command code differs (1001
            // here, 1002 there).
            string inXml = "" +
             "<inArgs>" +
                "<cmdArgs>" +
                    "<arg-int>1</arg-int>" +
                    "<arg-int>1</arg-int>" +
                "</cmdArgs>" +
             "</inArgs>";
            int opCode;
            string outXml;
            scanner.ExecCommand(1001, ref inXml, out outXml, out opCode);
            //check the operation result
            if (opCode != STATUS_SUCCESS)
            {
                throw new Exception(String.Format("Failed to subscribe on barcodes event: {0}", opCode));
            }
        }
        #endregion

        #region Un-register For Barcodes(unsubscribe BarcodeEvent command)

        public void UnregisterFromBarcodes()
        {
            string inXml = "" +
             "<inArgs>" +
                "<cmdArgs>" +
                    "<arg-int>1</arg-int>" +
                    "<arg-int>1</arg-int>" +
                "</cmdArgs>" +
             "</inArgs>";
            int opCode;
            string outXml;
            scanner.ExecCommand(1002, ref inXml, out outXml, out opCode);
            //check the operation result
            if (opCode != STATUS_SUCCESS)
            {
                throw new Exception(String.Format("Failed to unsubscribe on barcodes event: {0}", opCode));
            }
        }
        #endregion

        #region Destructor

        /// <summary>
        /// Runs only when the garbage collector finalizes the object, so the close happens at an
        /// unpredictable time. Its status is ignored.
        /// </summary>
        ~ScannerHelper()
        {
            int OpStatus;
            scanner.Close(0, out OpStatus);
        }
        #endregion


        #region Barcode Event Handler
        /// <summary>
        /// Starts with an empty handler, so raising the event with no subscribers does nothing
        /// instead of failing on null.
        /// </summary>
        public event Action<string> BarcodeEvent = barcode => { };


        /// <summary>
        /// The scanned data string is forwarded as is; eventType is not used.
        /// </summary>
        void BarcodeEventHandler(short eventType, ref string pscanData)
        {
            BarcodeEvent(pscanData);

        }
        #endregion
        

        #endregion

        #endregion

        #region Fields
        const int STATUS_SUCCESS = 0;

        CoreScanner.CCoreScanner scanner;
        #endregion
    }
}
