/*
 * Unit checks for shared helpers: platform string parsing, fallback conversions for plain and
 * database values, operating system listing, reading XML elements, and the data and text built
 * from exceptions. Each test uses only in-memory inputs, so no fixture or cleanup is needed.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using SyteVia.Common;
using SyteVia.Common.Serialization;
using SyteVia.DriverDetective.ExceptionLogging;
using Xunit;

namespace SelroRex.Tests
{
    /// <summary>SyteVia.Common and the exception data.</summary>
    public class CommonTests
    {
        [Theory]
        [InlineData("Win32NT-6.1-8", OperatingSystems.Win7_x64)]
        [InlineData("nonsense", OperatingSystems.Unknown)]
        public void OperatingSystemIsDetectedFromItsPlatformString(string platformString, OperatingSystems expected)
        {
            Assert.Equal(expected, OSUtility.GetOperatingSystemEnum(platformString));
        }

        [Fact]
        public void SafeValuesConvertOrFallBack()
        {
            // The second argument is the fallback: an unparsable string and a null input both
            // return 7 instead of throwing.
            Assert.Equal(42, SafeValue.Integer("42", 7));
            Assert.Equal(7, SafeValue.Integer("x", 7));
            Assert.Equal(7, SafeValue.Integer(null, 7));
            Assert.Equal("fallback", DbSafeValue.String(DBNull.Value, "fallback"));
            // An empty string is turned into DBNull, so the database receives no value rather than
            // empty text.
            Assert.Equal(DBNull.Value, DbSafeValue.NullableString(""));
            Assert.Equal(DbSafeValue.DefaultGuid, DbSafeValue.Guid("not a guid"));
        }

        [Fact]
        public void SupportedAndAllOperatingSystemsAreListedApart()
        {
            // Passing true is expected to keep only supported systems, while the call without it
            // also lists old ones such as Win95, so the two lists differ.
            Assert.DoesNotContain(OperatingSystemInfo.GetOperatingSystems(true).Values, os => !os.IsSupported);
            Assert.Contains(OperatingSystems.Win95, OperatingSystemInfo.GetOperatingSystems().Keys);
        }

        [Fact]
        public void GenericConvertsEnumNamesAndFallsBackToTheTypeDefault()
        {
            Assert.Equal(OperatingSystems.Win7, SafeValue.Generic<OperatingSystems>("Win7"));
            Assert.Equal(OperatingSystems.Win7, SafeValue.Generic("Win7", typeof(OperatingSystems)));
            // No fallback is given here, so a failed conversion to int yields 0, the type's
            // default.
            Assert.Equal(0, SafeValue.Generic("x", typeof(int)));
        }

        [Fact]
        public void XmlReaderHelperReadsElements()
        {
            var reader = XmlReader.Create(new StringReader("<a><name>x</name><count>3</count><kind>Complete</kind></a>"));
            // MoveToContent and ReadStartElement consume the outer a element, so the helper starts
            // at the first child and each ReadElementAs call then reads the next child in order.
            reader.MoveToContent();
            reader.ReadStartElement();
            var helper = new XmlReaderHelper(reader);
            Assert.Equal("x", helper.ReadElementAsString("name"));
            Assert.Equal(3, helper.ReadElementAsInt("count"));
            Assert.Equal(SyteVia.DownloadManager.Library.FileDownloadStatuses.Complete, helper.ReadElementAsEnum<SyteVia.DownloadManager.Library.FileDownloadStatuses>("kind"));
        }

        [Fact]
        public void WebExceptionDataIsBuiltFromTheException()
        {
            var web = new WebExceptionData(new WebException("down", WebExceptionStatus.ConnectFailure));
            // The status code is expected as the enum member's name, and the exception name as the
            // short type name without its namespace.
            Assert.Equal("ConnectFailure", web.StatusCode);
            Assert.Equal("WebException", web.ExceptionName);
        }

        [Fact]
        public void ExceptionStringHoldsInnerExceptionsAndData()
        {
            var ex = new ApplicationException("outer", new InvalidOperationException("inner"));
            // Data set here should appear as a "Key: Value" line in the string, next to the
            // messages of the outer and inner exceptions.
            ExceptionUtility.SetExceptionData(ex, "Key", "Value");
            string text = ExceptionUtility.GetExceptionString(ex);
            Assert.Contains("outer", text);
            Assert.Contains("Begin Inner Exception", text);
            Assert.Contains("inner", text);
            Assert.Contains("Key: Value", text);
        }
    }
}
