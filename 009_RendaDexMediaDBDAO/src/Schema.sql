-- The database of the DAOs of 009 (RendaDex.Media.DBDAO) on MariaDB/MySQL: its tables, views and
-- stored procedures. build.sh drops the database, then loads this script. Each section below holds
-- what the DAOs of one issue need.
CREATE DATABASE IF NOT EXISTS `rendadex` DEFAULT CHARACTER SET utf8;
USE `rendadex`;




-- ==== issue 9: players ====




-- ==== issue 10: player passwords, player tree, player actions, player update tasks, queue, messages, sync groups ====




-- ==== issue 11: programs, program contents, program sending, program lines, program templates, categories, scheduling ====




-- ==== issue 12: time lines, time parts, timer shaft, resources, resource recipes, ads, RSS, data sources, data exchange ====




-- ==== issue 13: users, user attributes, roles, groups, shift managers, action logs, logs, debug logs, face logs ====




-- ==== issue 14: LED screens and WiFi boards ====

CREATE TABLE led (
  id VARCHAR(64) NOT NULL PRIMARY KEY,
  name VARCHAR(128),
  deviceId VARCHAR(64),
  createTime DATETIME,
  groupId VARCHAR(64)
);

CREATE TABLE led_attribute (
  id VARCHAR(64) NOT NULL PRIMARY KEY,
  ledId VARCHAR(128),
  name VARCHAR(64),
  value VARCHAR(64),
  remark VARCHAR(64)
);

CREATE TABLE led_program (
  id VARCHAR(64) NOT NULL PRIMARY KEY,
  name VARCHAR(128),
  type VARCHAR(20),
  createTime DATETIME,
  modifyTime DATETIME,
  createUserId VARCHAR(50),
  modifyUserId VARCHAR(50),
  categoryId VARCHAR(64)
);

-- A program's content in chunks of up to 2000 characters, put together again by `order`.
CREATE TABLE led_program_content (
  id VARCHAR(50) NOT NULL PRIMARY KEY,
  programId VARCHAR(50),
  `order` INT,
  content VARCHAR(2000),
  remark VARCHAR(50)
);

CREATE TABLE led_send (
  id VARCHAR(64) NOT NULL PRIMARY KEY,
  programId VARCHAR(64),
  name VARCHAR(128),
  deviceId VARCHAR(64),
  type VARCHAR(16),
  sendState VARCHAR(16),
  checkState VARCHAR(16),
  len INT,
  beginTime DATETIME,
  endTime DATETIME,
  sendUserId VARCHAR(64),
  checkUserId VARCHAR(64),
  uncheckUserId VARCHAR(64),
  sendTime DATETIME,
  checkTime DATETIME,
  uncheckTime DATETIME,
  data TEXT,
  priority INT,
  `order` INT,
  batch VARCHAR(64)
);

CREATE TABLE led_sendError (
  id VARCHAR(64) NOT NULL PRIMARY KEY,
  LedName VARCHAR(64),
  ProgramName VARCHAR(128),
  ErrorType VARCHAR(64),
  ErrorContent TEXT,
  CreatedTime DATETIME
);

-- WiFi boards, keyed by mac. battery, sleeptime, temperature and downloadstate may be left out of
-- an insert.
CREATE TABLE wifiboard (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  mac VARCHAR(50) NOT NULL UNIQUE,
  groupid INT,
  `mode` INT,
  name VARCHAR(255),
  width DOUBLE,
  height DOUBLE,
  epdsize INT,
  version VARCHAR(100),
  model VARCHAR(255),
  manufacturer VARCHAR(255),
  lastreporttime DATETIME,
  battery DOUBLE,
  sleeptime INT,
  temperature DOUBLE,
  downloadstate VARCHAR(255)
);

CREATE TABLE wifiboarddatacontext (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(255),
  content TEXT,
  catalog VARCHAR(255),
  modifytime DATETIME,
  mac VARCHAR(50)
);

-- The data context bound to each board: one a board, so a new binding replaces the old one.
CREATE TABLE wifiboard2datacontext (
  mac VARCHAR(50) NOT NULL PRIMARY KEY,
  datacontextid INT
);

-- Comments of the columns of a view (source: the view).
CREATE TABLE wifiboardviewcomment (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  source VARCHAR(255),
  name VARCHAR(255),
  comment VARCHAR(255)
);

CREATE TABLE wifiboardgroup (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(255),
  parentid INT,
  modifytime DATETIME,
  modifyuser VARCHAR(255)
);

CREATE TABLE wifiboardprogramgroup (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(255),
  parentid INT
);

-- The columns that WifiBoardProgramDAO.Add leaves out have non-null defaults, since Get reads
-- them all as non-null.
CREATE TABLE wifiboard_program (
  id VARCHAR(255) NOT NULL PRIMARY KEY,
  name VARCHAR(255) NOT NULL DEFAULT '',
  type INT NOT NULL DEFAULT 0,
  modifyTime DATETIME,
  modifyUserId VARCHAR(255) NOT NULL DEFAULT '',
  remark VARCHAR(255) NOT NULL DEFAULT '',
  T1 INT NOT NULL DEFAULT 0,
  T2 INT NOT NULL DEFAULT 0,
  T3 INT NOT NULL DEFAULT 0,
  bak VARCHAR(255) NOT NULL DEFAULT '',
  categoryName VARCHAR(255),
  categoryid INT
);

CREATE TABLE wifiboardprogram_content (
  programid VARCHAR(255) NOT NULL,
  content MEDIUMTEXT,
  thumbnail MEDIUMBLOB,
  categoryname VARCHAR(255),
  KEY (programid)
);

CREATE TABLE wifiboardsend (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  cmdid VARCHAR(20),
  mac VARCHAR(50),
  name VARCHAR(255),
  createtime DATETIME,
  sendtime DATETIME,
  programid VARCHAR(255),
  programname VARCHAR(255),
  thumbnail MEDIUMTEXT,
  pattern INT,
  synchronizecontents INT,
  refreshside VARCHAR(10)
);

CREATE TABLE wifiboardsendhis (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  mac VARCHAR(50),
  name VARCHAR(255),
  programid VARCHAR(255),
  programname VARCHAR(255),
  snapshot MEDIUMBLOB,
  sendtime DATETIME,
  updatetime DATETIME,
  sender VARCHAR(255),
  state INT,
  remark VARCHAR(255),
  synchronizecontents INT,
  refreshside VARCHAR(10)
);




-- ==== issue 15: system settings, database upkeep, statistics, areas, weather, cache servers ====




-- ==== tests of issue 8 (RendaDex.DBUtility and BaseDAO): none; the tests make and drop their own tables ====




-- ==== borrowed by issue 9: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 10: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 11: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 12: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 13: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 14: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====

CREATE TABLE IF NOT EXISTS `group` (id VARCHAR(64) NOT NULL PRIMARY KEY);




-- ==== borrowed by issue 15: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====
