/*
 * Opens the driver for all scanner types and turns a failing status into an exception carrying the
 * code. Only after a successful open does it hook the barcode handler to the driver's event.
 */
using System;

namespace POSManager
{
    public partial class ScannerHelper
    {
        #region Open
        void Open()
        {
            int status;
            // 1: all scanner types
            short[] scannerTypes = { 1 };
            scanner.Open(0, scannerTypes, (short)scannerTypes.Length, out status);
            //check the operation result
            if (status != STATUS_SUCCESS)
            {
                throw new Exception(String.Format("Error while opening the scanner driver: {0}", status));
            }
            scanner.BarcodeEvent += BarcodeEventHandler;
        }
        #endregion
    }
}
