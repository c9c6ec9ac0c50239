using System;
using System.Collections.Generic;
using System.Reflection;
using CoreScanner;
using Xunit;

namespace POSManager
{
    // The stand-in's state is static, so these tests stay in one class and run in turn.
    public class ScannerHelperTests
    {
        [Fact]
        public void ListsAttachedScanners()
        {
            CCoreScanner.Attach("S100");
            CCoreScanner.Attach("S200");
            // The attached list is static and grows across tests, so only containment is checked,
            // not the exact XML.
            string xml = new ScannerHelper().ListScanners();
            Assert.Contains("S100", xml);
            Assert.Contains("S200", xml);
        }

        [Fact]
        public void BarcodesReachListenersOnlyWhileRegistered()
        {
            var helper = new ScannerHelper();
            var barcodes = new List<string>();
            helper.BarcodeEvent += barcodes.Add;
            // The connection is open but not yet subscribed, so this scan is dropped.
            CCoreScanner.Trigger("before");
            helper.RegisterForBarcodes();
            CCoreScanner.Trigger("4006381333931");
            CCoreScanner.Trigger("9780201379624");
            helper.UnregisterFromBarcodes();
            // Unregistering set the subscription flag back to false, so this scan is dropped too.
            CCoreScanner.Trigger("after");
            Assert.Equal(new[] { "4006381333931", "9780201379624" }, barcodes);
        }

        [Fact]
        public void FinalizerClosesTheConnection()
        {
            var helper = new ScannerHelper();
            typeof(ScannerHelper).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(helper, null);
            var error = Assert.Throws<Exception>(() => helper.RegisterForBarcodes());
            Assert.StartsWith("Failed to subscribe", error.Message);
        }
    }
}
