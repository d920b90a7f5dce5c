/*
 * Checks licence validation rules, USB record lookup and clearing, stored licence content without
 * the key, dongle lookup with no device, and product data copied from settings. The class uses the
 * DefaultDatabase fixture and the "default database" collection, so it never runs in parallel with
 * other classes touching the same tables. Settings changed here reach LocalConfigHelper only
 * through CopyFromSettings, and the product id is reset afterwards so later validations see the
 * original value.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Common;
using Common.Properties;
using Xunit;

namespace Common.Tests
{
    [Collection("default database")]
    public class LicenseTests : IClassFixture<DefaultDatabase>
    {
        /// <summary>
        /// The default window spans any current date, so an entry given only a type passes the date
        /// checks. ProductId 00 passes the product check while the ProductId setting is empty and
        /// fails once it is P9.
        /// </summary>
        private static LicenseEntry Entry(LicenseType type, string start = "2000-01-01", string end = "2999-12-31")
        {
            return new LicenseEntry(type, LicenseVersion.V1, "CODE-1") { Start_Date = start, Expired_Date = end, ProductId = "00" };
        }

        [Fact]
        public void Valid_NamesTheRuleThatFails()
        {
            var valid = ModuleLicense.Instance;
            Assert.Equal("", valid.Valid(Entry(LicenseType.Trial)));
            Assert.True(Entry(LicenseType.Trial).Enable);
            // The end date as a yyyyMMdd integer: 2999-12-31 gives 29991231.
            Assert.Equal(29991231, Entry(LicenseType.Trial).ExpiredLongDate);
            // Each following case breaks exactly one rule and expects that rule's message: an
            // empty code, an unlicensed or undefined type, a start in the future, then an end in
            // the past.
            Assert.Equal(LicenseHelper.ERROR_MESSAGE_EMPTY, valid.Valid(new LicenseEntry(LicenseType.Trial, LicenseVersion.V1, "")));
            Assert.Equal(LicenseHelper.ERROR_MESSAGE_TYPE, valid.Valid(Entry(LicenseType.UnLicensed)));
            Assert.Equal(LicenseHelper.ERROR_MESSAGE_TYPE, valid.Valid(Entry((LicenseType)42)));
            Assert.Equal(LicenseHelper.ERROR_MESSAGE_NOTSTART, valid.Valid(Entry(LicenseType.Trial, "2999-01-01")));
            Assert.Equal(LicenseHelper.ERROR_MESSAGE_EXPIRED, valid.Valid(Entry(LicenseType.Trial, end: "2001-01-01")));
            Assert.False(Entry(LicenseType.Trial, end: "2001-01-01").Enable);
            var machine = Entry(LicenseType.Machine);
            // A Machine licence passes only when its code equals CurrentMachineCode.
            machine.MachineCode = "0123456789ABCDEF";
            Assert.Equal(LicenseHelper.ERROR_MESSAGE_DIFF_MACCODE, valid.Valid(machine));
            machine.MachineCode = ModuleLicense.CurrentMachineCode;
            Assert.Equal("", valid.Valid(machine));
            var usb = Entry(LicenseType.Upan);
            // A Upan licence fails while no registration row holds its code; once UC is stored in
            // the next test, the same check passes.
            usb.UsbCode_C = "USB-NOT-STORED";
            Assert.Equal(LicenseHelper.ERROR_MESSAGE_DIFF_UPANCODE, valid.Valid(usb));
            // A changed product id reaches validation only after CopyFromSettings. Resetting it
            // and copying again keeps later tests on the original value.
            Settings.Default.ProductId = "P9";
            LocalConfigHelper.CopyFromSettings();
            Assert.Equal(LicenseHelper.ERROR_MESSAGE_DIFF_SOFT, valid.Valid(Entry(LicenseType.Trial)));
            Settings.Default.ProductId = "";
            LocalConfigHelper.CopyFromSettings();
        }

        [Fact]
        public void UsbRecords_AreFoundByAnyCodeAndCleared()
        {
            var helper = LicenseHelper.Instance;
            // One registration row holds three USB codes. IsUpanConnected gives 1 for the stored
            // UB, 0 for a blank code, and 1 for FLOPPYSTOR, which is not among the stored codes.
            SharedHelper.DbHelper.ExecuteNonQuery("insert into RegInfo_T (BrandId, ProductId, MaccCode, UsbCode_A, UsbCode_B, UsbCode_C) values ('B', 'P', 'M', 'UA', 'UB', 'UC')");
            Assert.Equal(1, helper.IsUpanConnected("UB"));
            Assert.Equal(0, helper.IsUpanConnected(" "));
            Assert.Equal(1, helper.IsUpanConnected("FLOPPYSTOR"));
            // GetUpanInfo finds the row by its C code and returns its columns by name; an unknown
            // code gives null.
            Assert.Equal("UA", helper.GetUpanInfo("UC")["UsbCode_A"]);
            Assert.Null(helper.GetUpanInfo("none"));
            var usb = Entry(LicenseType.Upan);
            usb.UsbCode_C = "UC";
            Assert.Equal("", ModuleLicense.Instance.Valid(usb));

            SharedHelper.DbHelper.ExecuteNonQuery("insert into License_T (License_Content) values ('x')");
            // LicenseChange reports true and clears the stored licence rows, after which the UB
            // lookup gives 0.
            Assert.True(helper.LicenseChange());
            Assert.Equal(0, helper.IsUpanConnected("UB"));
            Assert.Equal(0L, SharedHelper.DbHelper.ExecuteScalar("select count(1) from License_T"));
        }

        [Fact]
        public void StoredCodes_WithoutTheKeyAreNoLicence()
        {
            SharedHelper.DbHelper.ExecuteNonQuery("delete from License_T");
            // With no stored content, Check fails, the licence list stays null and the error is
            // the fixed unregistered-or-expired text.
            Assert.False(LicenseHelper.Check());
            Assert.Null(LicenseHelper.Instance.CurrentLicensesList);
            Assert.Equal("未注册或注册已过期", LicenseHelper.Instance.CurrentLicenseError());

            // Plain XML stored without the key is not accepted: Check fails, and the list exists
            // but is empty, with type UnLicensed.
            string plain = "<FeaturesDesc><Id>X</Id><Features><Feature Type=\"Trial\"><Product>p</Product><Version>V1</Version></Feature></Features></FeaturesDesc>";
            SharedHelper.DbHelper.ExecuteNonQuery("insert into License_T (License_Content) values (@C)", new SQLiteParameter("@C", plain));
            Assert.False(LicenseHelper.Check());
            Assert.Empty(LicenseHelper.Instance.CurrentLicensesList);
            Assert.Equal(LicenseType.UnLicensed, LicenseHelper.Instance.CurrentLicenseType);
            Assert.Equal("V1", new LicenseEntry(LicenseType.Trial, LicenseVersion.V1, "c").LicenseVersion.ToString());
            SharedHelper.DbHelper.ExecuteNonQuery("delete from License_T");
        }

        [Fact]
        public void Dongle_GetOneWithNoKey()
        {
            string error;
            // With no dongle found, GetOne returns null and puts a non-empty reason in error.
            Assert.Null(DogRockey1.GetOne("FFFFFFFF", out error));
            Assert.False(string.IsNullOrEmpty(error));
        }

        [Fact]
        public void LocalSettingHelper_TakesProductDataFromConfig()
        {
            // Manufacturer flows from Settings through CopyFromSettings into LocalSettingHelper.
            Settings.Default.Manufacturer = "示例公司";
            LocalConfigHelper.CopyFromSettings();
            Assert.Equal("示例公司", LocalSettingHelper.Manufacturer);
            Assert.NotNull(LocalSettingHelper.ProductIcon);
            Assert.False(LocalSettingHelper.IsVS);
        }
    }
}
