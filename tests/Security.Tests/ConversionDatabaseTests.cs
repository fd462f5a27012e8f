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
        private readonly string login = "test-" + Guid.NewGuid().ToString("N");

        public ConversionDatabaseTests()
        {
            Init.InitApplication();
        }

        private static ConversionInfo Info(int number, string fileName)
        {
            return new ConversionInfo
            {
                Dolozka = new Dolozka { Poradove_cislo = number.ToString() },
                Evidence = new Evidence { Datum_provedeni_konverze = new DateTime(2024, 3, 4, 10, 30, 0), Osvobozeno = "NE", Spravni_poplatek = "30" },
                DetailSouboru = new FileDetails { FileName = fileName }
            };
        }

        [Fact]
        public void SaveConversion_IsListedInItsBookWithTheStoreGuid()
        {
            Assert.True(DatabaseOperation.SynchroniseUser(login, "Jana Nováková"));
            int number = DatabaseOperation.GetNextIdFromDb();
            var file = new cFileInfo { OU = "Podatelna", note = "poznámka", registerGuid = Guid.NewGuid().ToString(), SignitureDate = new DateTime(2024, 3, 1) };
            string error;

            Assert.True(DatabaseOperation.SaveConversion(eConversionType.LE, Info(number, "sken.pdf"), login, file, "<dolozka/>", "ověřeno", "<evidence/>", out error), error);

            GridViewConversionInformations row = DatabaseOperation.GetConversions(eConversionType.LE).Single(c => c.poradoveCislo == number);
            Assert.Equal("Jana Nováková", row.uzivatel);
            Assert.Equal("sken.pdf", row.vstupniDokument);
            Assert.Equal(new DateTime(2024, 3, 1), row.datumSepsani);
            Assert.DoesNotContain(DatabaseOperation.GetConversions(eConversionType.EL), c => c.idKonverze == row.idKonverze);
            Assert.Equal(file.registerGuid, DatabaseOperation.GetGuidByConversionID(row.idKonverze));
            Assert.Equal(30.0, DatabaseOperation.GetConversion(row.idKonverze).Poplatek);
            Assert.Equal(number + 1, DatabaseOperation.GetNextIdFromDb());
        }

        [Fact]
        public void SynchroniseUser_MatchesLoginRegardlessOfCaseAndUpdatesTheName()
        {
            Assert.True(DatabaseOperation.SynchroniseUser(login, "Petr Svoboda"));
            Assert.True(DatabaseOperation.SynchroniseUser(login.ToUpperInvariant(), "Petr Svoboda ml."));

            Uzivatel user = DatabaseOperation.GetUser(login);
            Assert.Equal("Petr Svoboda ml.", user.Jmeno);
            Assert.Equal((int)eRoles.ModeratorOnlyWithCertificate, user.Role);
        }

        [Fact]
        public void SaveConversion_WithoutInputDocument_ReturnsFalseWithError()
        {
            DatabaseOperation.SynchroniseUser(login, "Eva Malá");
            var file = new cFileInfo { OU = "", registerGuid = Guid.NewGuid().ToString() };
            string error;

            Assert.False(DatabaseOperation.SaveConversion(eConversionType.EL, Info(DatabaseOperation.GetNextIdFromDb(), null), login, file, "<d/>", "", "<e/>", out error));
            Assert.False(string.IsNullOrEmpty(error));
        }
    }
}
