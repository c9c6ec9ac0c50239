/*
 * Attaches each command-line argument as a named scanner, prints the scanner list, then prints
 * each barcode while every input line is triggered as scan data; end of input ends the
 * subscription.
 */
using System;
using CoreScanner;

namespace POSManager
{
    class Program
    {
        static void Main(string[] args)
        {
            foreach (string name in args)
            {
                CCoreScanner.Attach(name);
            }
            ScannerHelper helper = new ScannerHelper();
            Console.WriteLine(helper.ListScanners());
            helper.BarcodeEvent += Console.WriteLine;
            helper.RegisterForBarcodes();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                CCoreScanner.Trigger(line);
            }
            helper.UnregisterFromBarcodes();
        }
    }
}
