-- Schema of the conversion database Konverze.sdf (version 0.9.2, before Versioning seeds it).
-- DatabaseFile.CreateIfMissing runs this script when the file is missing. It is written in the
-- SQL that the SQL Server Compact stand-in (stubs/SqlServerCe, on SQLite) executes: text columns
-- compared in queries are COLLATE NOCASE, as SQL Server Compact compares text case-insensitively.
CREATE TABLE [enum_StavCertifikatu] (
  [idStavCertifikatu] INTEGER NOT NULL PRIMARY KEY,
  [stav] NVARCHAR(64) NOT NULL COLLATE NOCASE
);
CREATE TABLE [enum_TypKonverze] (
  [idTypKonverze] INTEGER NOT NULL PRIMARY KEY,
  [typ] NVARCHAR(128) NOT NULL COLLATE NOCASE
);
CREATE TABLE [enum_TypPoplatku] (
  [idTypPoplatku] INTEGER NOT NULL PRIMARY KEY,
  [poplatek] NVARCHAR(256) NOT NULL COLLATE NOCASE
);
CREATE TABLE [enum_UzivatelskaRole] (
  [idUzivatelskaRole] INTEGER NOT NULL PRIMARY KEY,
  [role] NVARCHAR(64) NOT NULL COLLATE NOCASE
);
CREATE TABLE [KomercniCertifikat] (
  [idKomercniCertifikat] INTEGER PRIMARY KEY AUTOINCREMENT,
  [idStavCertifikatu] INT NOT NULL REFERENCES [enum_StavCertifikatu] ([idStavCertifikatu]),
  [umisteni] NVARCHAR(2048) COLLATE NOCASE,
  [heslo] NVARCHAR(2048),
  [otisk] NVARCHAR(2048) COLLATE NOCASE
);
CREATE TABLE [KvalifikovanyCertifikat] (
  [idKvalifikovanyCertifikat] INTEGER PRIMARY KEY AUTOINCREMENT,
  [idStavCertifikatu] INT NOT NULL REFERENCES [enum_StavCertifikatu] ([idStavCertifikatu]),
  [umisteni] NVARCHAR(2048) COLLATE NOCASE,
  [heslo] NVARCHAR(2048),
  [otisk] NVARCHAR(2048) COLLATE NOCASE
);
CREATE TABLE [Uzivatel] (
  [jmeno] NVARCHAR(128) NOT NULL COLLATE NOCASE,
  [login] NVARCHAR(128) NOT NULL COLLATE NOCASE PRIMARY KEY,
  [role] INT NOT NULL REFERENCES [enum_UzivatelskaRole] ([idUzivatelskaRole]),
  [heslo] NVARCHAR(2048),
  [czechpointLogin] NVARCHAR(256) NOT NULL,
  [czechpointHeslo] NVARCHAR(256) NOT NULL,
  [autoLogin] BIT NOT NULL,
  [idKvalifikovanyCertifikat] INT REFERENCES [KvalifikovanyCertifikat] ([idKvalifikovanyCertifikat]),
  [idKomercniCertifikat] INT REFERENCES [KomercniCertifikat] ([idKomercniCertifikat])
);
CREATE TABLE [Zadatel] (
  [idZadatel] INTEGER PRIMARY KEY AUTOINCREMENT,
  [zadatel] NVARCHAR(2048) NOT NULL COLLATE NOCASE
);
CREATE TABLE [Konverze] (
  [idKonverze] INTEGER PRIMARY KEY AUTOINCREMENT,
  [poradoveCislo] INT NOT NULL,
  [organizacniJednotka] NVARCHAR(256) COLLATE NOCASE,
  [datumKonverze] DATETIME NOT NULL,
  [vstupniDokument] NVARCHAR(2000) NOT NULL COLLATE NOCASE,
  [datumVstupnihoDokumentu] DATETIME NULL,
  [login] NVARCHAR(128) NOT NULL COLLATE NOCASE REFERENCES [Uzivatel] ([login]),
  [uzivatel] NVARCHAR(128) COLLATE NOCASE,
  [poznamka] NVARCHAR(2048) COLLATE NOCASE,
  [idTypKonverze] INT NOT NULL REFERENCES [enum_TypKonverze] ([idTypKonverze]),
  [idTypPoplatku] INT NOT NULL REFERENCES [enum_TypPoplatku] ([idTypPoplatku]),
  [poplatek] FLOAT NOT NULL,
  [idZadatel] INT NULL REFERENCES [Zadatel] ([idZadatel])
);
CREATE TABLE [VysledekKonverze] (
  [GUID] NVARCHAR(64) NOT NULL COLLATE NOCASE,
  [dolozka] NTEXT NOT NULL,
  [dolozka-HTML] NTEXT NOT NULL,
  [evidence] NTEXT NOT NULL,
  [idKonverze] INT NOT NULL PRIMARY KEY REFERENCES [Konverze] ([idKonverze])
);
CREATE TABLE [Verze] (
  [idVerze] INT NOT NULL PRIMARY KEY,
  [verze] NVARCHAR(20) NOT NULL COLLATE NOCASE
);
CREATE TABLE [GlobalniNastaveni] (
  [idGlobalniNastaveni] INT NOT NULL PRIMARY KEY,
  [xml] NTEXT
);
