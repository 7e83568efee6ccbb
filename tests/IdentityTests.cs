/*
 * Checks the device's bookkeeping and identity calls: the transaction number and its increment,
 * the read and reset counters, and the type, capability and version queries. Each test works on
 * its own DeviceFolder, which its using block disposes. Most groups pair accepted calls with
 * out-of-range ones that must answer ERR_PARAM.
 */
using com.mivolix.bank.driver;
using Xunit;

namespace Mivolix.Bank.Driver.Tests
{
    public class IdentityTests
    {
        [Fact]
        public void TransactionNumbersAreSetAndRead()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // The method pair and the TransactionNumber property read and write the same
                // stored value: the 41 set here is what GetTransactionNumber hands back.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.SetTransactionNumber(41));
                int number;
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetTransactionNumber(out number));
                Assert.Equal(41, number);

                dev.Device.TransactionNumber = 7;
                dev.Device.TransactionIncrement = 3;
                Assert.Equal(7, dev.Device.TransactionNumber);
                // Setting the number and the increment together replaces the 7 set through the
                // property, so the property reads 100 afterwards.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.SetTransactionNumberWithIncrement(100, 5));
                Assert.Equal(100, dev.Device.TransactionNumber);

                // A negative number or increment is refused, and the refused calls leave the
                // stored number at 100.
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.SetTransactionNumber(-1));
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.SetTransactionNumberWithIncrement(1, -1));
                Assert.Equal(100, dev.Device.TransactionNumber);
            }
        }

        [Fact]
        public void CountersAreReadAndReset()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                int value;
                // A counter on a fresh device reads 0; the call with true is checked only for its
                // answer code.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetCounter(CounterIndex.CHECK_READ, false, out value));
                Assert.Equal(0, value);
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetCounter(CounterIndex.CHECK_READ, true, out value));
                // Raw byte indexes are accepted alongside CounterIndex values, but 0x01, and 0x3C
                // with its top bit set, are refused with ERR_PARAM.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetCounter((byte)0x3D, out value));
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ResetCounter(CounterIndex.CHECK_SCAN));
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ResetCounter((byte)0x3C));

                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.GetCounter((byte)0x01, out value));
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.ResetCounter((byte)(0x80 | 0x3C)));
            }
        }

        [Fact]
        public void DeviceIdentityIsTheStandInsOwn()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                byte typeid, font, exrom, special;
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetType(out typeid, out font, out exrom, out special));
                Assert.Equal(0x5A, typeid);

                string name;
                // The string overload gives the name at index 2. The byte overload keeps the
                // terminating NUL, and a refused index still leaves an empty array rather than
                // null.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetPrnCapability(2, out name));
                Assert.Equal("MV-S9000 stand-in", name);
                byte[] bytes;
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetPrnCapability(1, out bytes));
                Assert.Equal("Mivolix\0", System.Text.Encoding.ASCII.GetString(bytes));
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.GetPrnCapability(9, out bytes));
                Assert.Empty(bytes);

                MFVersion version = new MFVersion();
                // A new MFDevice created outside the folder also answers the version query, while
                // a DriverType cast from 3 is refused.
                Assert.Equal(ErrorCode.SUCCESS, new MFDevice().GetVersion(DriverType.DRIVER_TYPE_S9000, VersionType.VERSION_TYPE_MICR_CMC7, version));
                Assert.Equal("Mivolix stand-in 4.65539 1.00", version.Version);
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.GetVersion((DriverType)3, VersionType.VERSION_TYPE_DRIVER, version));
            }
        }
    }
}
