-- The DB web service stand-in's own table (see DBWebService.cs), which no DAO of RendaDex.Media.DBDAO keeps: each
-- bank collect table as its XML, under its mode ('' for SaveBankCollect's). build.sh loads this
-- script into the database after RendaDex.Media.DBDAO's schema.
CREATE TABLE bank_collect (
  `mode` VARCHAR(64) NOT NULL PRIMARY KEY,
  `data` MEDIUMTEXT
);
