/*
 * Calls the conversion database through DatabaseOperation with no windows. xUnit builds a new
 * instance for each test, so Init.InitApplication runs before each one and every test gets its own
 * random login. Info builds the smallest ConversionInfo the save needs: an order number, an
 * evidence record and a file name.
 */
using System;
using System.Linq;
using AutorizovanaKonverze.Database;
using AutorizovanaKonverze.Global;
using AutorizovanaKonverze.Global.Service;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Conversion database (001 DatabaseOperation) in Konverze.sdf, through LINQ to SQL and the SQL
    /// Server Compact stand-in; Init.InitApplication creates and seeds the file when it is missing.
    /// </summary>
    public class ConversionDatabaseTests
    {
        /// <summary>
        /// Random, so users left by earlier runs never match.
        /// </summary>
        private readonly string login = "test-" + Guid.NewGuid().ToString("N");

        public ConversionDatabaseTests()
        {
            Init.InitApplication();
        }

        private static ConversionInfo Info(int number, string fileName)
        {
            // Fixed fee, exemption flag and date; a null fileName leaves the conversion without an
            // input document.
            return new ConversionInfo
            {
                Dolozka = new Dolozka { Poradove_cislo = number.ToString() },
                Evidence = new Evidence { Datum_provedeni_konverze = new DateTime(2024, 3, 4, 10, 30, 0), Osvobozeno = "NE", Spravni_poplatek = "30" },
                DetailSouboru = new FileDetails { FileName = fileName }
            };
        }

        [Fact]
        public void SynchroniseUser_MatchesLoginRegardlessOfCaseAndUpdatesTheName()
        {
            Assert.True(DatabaseOperation.SynchroniseUser(login, "Petr Svoboda"));
            // Login matching ignores case, so the upper-cased login reaches the same user and only
            // its name changes.
            Assert.True(DatabaseOperation.SynchroniseUser(login.ToUpperInvariant(), "Petr Svoboda ml."));

            Uzivatel user = DatabaseOperation.GetUser(login);
            Assert.Equal("Petr Svoboda ml.", user.Jmeno);
            // The role a user gets when first synchronised.
            Assert.Equal((int)eRoles.ModeratorOnlyWithCertificate, user.Role);
        }

        [Fact]
        public void SaveConversion_WithoutInputDocument_ReturnsFalseWithError()
        {
            DatabaseOperation.SynchroniseUser(login, "Eva Malá");
            var file = new cFileInfo { OU = "", registerGuid = Guid.NewGuid().ToString() };
            string error;

            // Without an input document the save fails, returning false and setting an error text
            // instead of throwing.
            Assert.False(DatabaseOperation.SaveConversion(eConversionType.EL, Info(DatabaseOperation.GetNextIdFromDb(), null), login, file, "<d/>", "", "<e/>", out error));
            Assert.False(string.IsNullOrEmpty(error));
        }
    }
}
