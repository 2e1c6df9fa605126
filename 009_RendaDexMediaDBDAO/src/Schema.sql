-- The database of the DAOs of 009 (RendaDex.Media.DBDAO) on MariaDB/MySQL: its tables, views and
-- stored procedures. build.sh drops the database, then loads this script. Each section below holds
-- what the DAOs of one issue need.
CREATE DATABASE IF NOT EXISTS `rendadex` DEFAULT CHARACTER SET utf8;
USE `rendadex`;




-- ==== issue 9: players ====




-- ==== issue 10: player passwords, player tree, player actions, player update tasks, queue, messages, sync groups ====




-- ==== issue 11: programs, program contents, program sending, program lines, program templates, categories, scheduling ====




-- ==== issue 12: time lines, time parts, timer shaft, resources, resource recipes, ads, RSS, data sources, data exchange ====

-- TimeLineDAO: the elements of a program line
CREATE TABLE time_line (
  id VARCHAR(64) NOT NULL PRIMARY KEY,
  plineId VARCHAR(64),
  eleId VARCHAR(64),
  eleName VARCHAR(256),
  KEY ix_time_line_plineId (plineId)
);

-- TimePartDAO: the parts of a time line
CREATE TABLE time_part (
  id VARCHAR(64) NOT NULL PRIMARY KEY,
  lineId VARCHAR(64),
  name VARCHAR(256),
  isTiming VARCHAR(50),
  begintime VARCHAR(50),
  length INT,
  mode VARCHAR(50),
  remark VARCHAR(500),
  KEY ix_time_part_lineId (lineId)
);

-- TimerShaftDAO and TimePartDAO.FindByUser: which users a time slot (time part) belongs to
CREATE TABLE timesolt_recipe_user_ref (
  id VARCHAR(64) NOT NULL PRIMARY KEY,
  userId VARCHAR(64),
  managerUserId VARCHAR(64),
  timeSlotId VARCHAR(64),
  `order` INT,
  createTime DATETIME,
  modifyTime DATETIME,
  KEY ix_timesolt_recipe_user_ref_timeSlotId (timeSlotId)
);

-- ResourceDAO: media files; the caller gives the id, paths are stored in lower case
CREATE TABLE resources (
  Id BIGINT NOT NULL PRIMARY KEY,
  name VARCHAR(256),
  path VARCHAR(1000),
  size BIGINT,
  extension VARCHAR(20),
  category VARCHAR(50),
  hash VARCHAR(50),
  modifyTime DATETIME,
  modifyUser VARCHAR(64),
  duration DECIMAL(18,3),
  state INT
);

-- ResourceRecipeItemDAO: a user's recipe for a time part, whose state follows its items
CREATE TABLE resource_recipe (
  id VARCHAR(64) NOT NULL PRIMARY KEY,
  createUserId VARCHAR(64),
  timePartId VARCHAR(64),
  state VARCHAR(64)
);

-- ResourceRecipeItemDAO: the items of a recipe; length is whole seconds (UpdateLength and
-- FindById take it as an int)
CREATE TABLE resource_recipe_item (
  id VARCHAR(64) NOT NULL PRIMARY KEY,
  recipeId VARCHAR(64),
  type VARCHAR(20),
  name VARCHAR(256),
  path VARCHAR(256),
  length INT,
  volume INT,
  state VARCHAR(16),
  priority INT,
  checkUserId VARCHAR(64),
  checkTime DATETIME,
  unCheckUserId VARCHAR(64),
  unCheckTime DATETIME,
  KEY ix_resource_recipe_item_recipeId (recipeId)
);

-- AdDAO: the ads of an ad list; isTiming is 'y' or 'n'
CREATE TABLE ad (
  id VARCHAR(64) NOT NULL PRIMARY KEY,
  adListId VARCHAR(64),
  path VARCHAR(256),
  name VARCHAR(256),
  type VARCHAR(20),
  length DOUBLE,
  volume INT,
  beginDate DATE,
  endDate DATE,
  isTiming CHAR(1),
  beginTime DATETIME,
  sendTime DATETIME,
  sendUserId VARCHAR(64),
  state VARCHAR(16),
  modifyTime DATETIME,
  modifyUserId VARCHAR(64),
  checkTime DATETIME,
  checkUserId VARCHAR(64),
  priority INT,
  bak0 VARCHAR(300),
  bak1 VARCHAR(300),
  uncheckTime DATETIME,
  uncheckUserId VARCHAR(64),
  resubmitTime DATETIME,
  resubmitUserId VARCHAR(64),
  rIndex VARCHAR(30),
  KEY ix_ad_adListId (adListId)
);

-- AdDAO: which players an ad is on
CREATE TABLE ad_player_ref (
  adId VARCHAR(64) NOT NULL,
  playerId VARCHAR(64) NOT NULL,
  PRIMARY KEY (adId, playerId)
);

-- AdListDAO: ad lists
CREATE TABLE ad_list (
  id VARCHAR(64) NOT NULL PRIMARY KEY,
  name VARCHAR(128),
  type VARCHAR(64),
  remark VARCHAR(64),
  createUserId VARCHAR(64),
  createTime DATETIME,
  adModifyTime DATETIME
);

-- RssDAO: named RSS sources; RssID comes first, selectByRssName reads it as the first column
CREATE TABLE Rss (
  RssID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RssName VARCHAR(64),
  RssValue VARCHAR(1000),
  UpdateTime DATETIME
);

-- DatasourceDAO: data sources
CREATE TABLE datasource (
  id VARCHAR(64) NOT NULL PRIMARY KEY,
  name VARCHAR(128),
  src VARCHAR(128),
  remarks VARCHAR(500),
  type VARCHAR(128),
  status VARCHAR(32),
  time VARCHAR(64)
);

-- DataExchangeDAO: pending exchange records (State 0=action, 1=success, 2=fail) and the log of
-- finished ones
CREATE TABLE DataExchange (
  Id VARCHAR(64) NOT NULL PRIMARY KEY,
  TargetId VARCHAR(64),
  Category INT,
  Type INT,
  InTime DATETIME,
  State INT,
  OutTime DATETIME NULL,
  Content LONGTEXT
);

CREATE TABLE DataExchangeLog (
  Id VARCHAR(64) NOT NULL,
  TargetId VARCHAR(64),
  Category INT,
  Type INT,
  InTime DATETIME,
  State INT,
  OutTime DATETIME NULL,
  Content LONGTEXT,
  LogTime DATETIME,
  KEY ix_DataExchangeLog_Id (Id)
);




-- ==== issue 13: users, user attributes, roles, groups, shift managers, action logs, logs, debug logs, face logs ====




-- ==== issue 14: LED screens and WiFi boards ====




-- ==== issue 15: system settings, database upkeep, statistics, areas, weather, cache servers ====




-- ==== tests of issue 8 (RendaDex.DBUtility and BaseDAO): none; the tests make and drop their own tables ====




-- ==== borrowed by issue 9: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 10: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 11: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 12: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====
CREATE TABLE IF NOT EXISTS user (id VARCHAR(64) NOT NULL PRIMARY KEY);
ALTER TABLE user ADD COLUMN IF NOT EXISTS name VARCHAR(128);
CREATE TABLE IF NOT EXISTS program_line (id VARCHAR(64) NOT NULL PRIMARY KEY);
ALTER TABLE program_line ADD COLUMN IF NOT EXISTS ProgramName VARCHAR(256);
CREATE TABLE IF NOT EXISTS program_content (id VARCHAR(64) NOT NULL PRIMARY KEY);
ALTER TABLE program_content ADD COLUMN IF NOT EXISTS programId VARCHAR(64);
ALTER TABLE program_content ADD COLUMN IF NOT EXISTS content LONGTEXT;
CREATE TABLE IF NOT EXISTS program_send (id VARCHAR(64) NOT NULL PRIMARY KEY);
ALTER TABLE program_send ADD COLUMN IF NOT EXISTS programId VARCHAR(64);
ALTER TABLE program_send ADD COLUMN IF NOT EXISTS deviceId VARCHAR(64);
ALTER TABLE program_send ADD COLUMN IF NOT EXISTS checkState VARCHAR(16);
CREATE TABLE IF NOT EXISTS player (id VARCHAR(64) NOT NULL PRIMARY KEY);
ALTER TABLE player ADD COLUMN IF NOT EXISTS deviceId VARCHAR(64);




-- ==== borrowed by issue 13: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 14: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 15: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====
