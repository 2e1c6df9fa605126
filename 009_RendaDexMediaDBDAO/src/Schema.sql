-- The database of the DAOs of 009 (RendaDex.Media.DBDAO) on MariaDB/MySQL: its tables, views and
-- stored procedures. build.sh drops the database, then loads this script. Each section below holds
-- what the DAOs of one issue need.
CREATE DATABASE IF NOT EXISTS `rendadex` DEFAULT CHARACTER SET utf8;
USE `rendadex`;




-- ==== issue 9: players ====




-- ==== issue 10: player passwords, player tree, player actions, player update tasks, queue, messages, sync groups ====

-- PlayerPasswordDAO: one password per device; enable 1 once the password is in force.
CREATE TABLE player_password (
  deviceId VARCHAR(64) NOT NULL PRIMARY KEY,
  lastPassword VARCHAR(30),
  lastTime DATETIME,
  password VARCHAR(30),
  createTime DATETIME,
  enable INT
);

-- PlayerActionDAO
CREATE TABLE player_action (
  Id VARCHAR(255) NOT NULL PRIMARY KEY,
  ResponderId VARCHAR(100),
  Action VARCHAR(100),
  DeviceId VARCHAR(80),
  ActionType VARCHAR(80),
  ActionTime VARCHAR(32),
  Content VARCHAR(255),
  Target VARCHAR(255),
  LocationX VARCHAR(10),
  LocationY VARCHAR(10),
  Ip VARCHAR(20),
  CreateTime DATETIME
);

-- PlayerUpdateTaskDAO: update tasks of players (mac holds the player's deviceId) and, with bak0 '1',
-- the update packages.
CREATE TABLE player_update_task (
  id VARCHAR(64) NOT NULL PRIMARY KEY,
  mac VARCHAR(50),
  packageName VARCHAR(300),
  createTime DATETIME,
  finishTime DATETIME,
  state INT,
  remark VARCHAR(300),
  bak0 VARCHAR(300),
  bak1 VARCHAR(300),
  bak2 VARCHAR(300)
);

-- QueueDAO: queue numbers to show on a player; isSend 'y' or 'n'.
CREATE TABLE queue_send (
  id VARCHAR(64) NOT NULL PRIMARY KEY,
  deviceId VARCHAR(64),
  number VARCHAR(100),
  window VARCHAR(20),
  business VARCHAR(20),
  createTime DATETIME,
  businessCount INT,
  allCount INT,
  isSend CHAR(1)
);

-- MessageDAO: the message queue; State 0 new, 1 read.
CREATE TABLE messages (
  MessageId VARCHAR(64) NOT NULL PRIMARY KEY,
  SourceId VARCHAR(64),
  TargetId VARCHAR(64),
  Category INT,
  Type INT,
  Data LONGBLOB,
  DataLength INT,
  CreateTime DATETIME,
  ExpiredTime DATETIME,
  Priority INT,
  State INT
);

-- SycGroupDAO keeps its sync groups and their players in sysconfig (borrowed below).




-- ==== issue 11: programs, program contents, program sending, program lines, program templates, categories, scheduling ====




-- ==== issue 12: time lines, time parts, timer shaft, resources, resource recipes, ads, RSS, data sources, data exchange ====




-- ==== issue 13: users, user attributes, roles, groups, shift managers, action logs, logs, debug logs, face logs ====




-- ==== issue 14: LED screens and WiFi boards ====




-- ==== issue 15: system settings, database upkeep, statistics, areas, weather, cache servers ====




-- ==== tests of issue 8 (RendaDex.DBUtility and BaseDAO): none; the tests make and drop their own tables ====




-- ==== borrowed by issue 9: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 10: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====

CREATE TABLE IF NOT EXISTS player (id VARCHAR(64) NOT NULL PRIMARY KEY);
ALTER TABLE player ADD COLUMN IF NOT EXISTS deviceId VARCHAR(64);
ALTER TABLE player ADD COLUMN IF NOT EXISTS name VARCHAR(200);
ALTER TABLE player ADD COLUMN IF NOT EXISTS state INT UNSIGNED;
ALTER TABLE player ADD COLUMN IF NOT EXISTS variation INT;
ALTER TABLE player ADD COLUMN IF NOT EXISTS createTime DATETIME;
CREATE TABLE IF NOT EXISTS player_attribute (id VARCHAR(64) NOT NULL PRIMARY KEY);
ALTER TABLE player_attribute ADD COLUMN IF NOT EXISTS playerId VARCHAR(64);
ALTER TABLE player_attribute ADD COLUMN IF NOT EXISTS name VARCHAR(200);
ALTER TABLE player_attribute ADD COLUMN IF NOT EXISTS value VARCHAR(2000);
CREATE TABLE IF NOT EXISTS `group` (id VARCHAR(64) NOT NULL PRIMARY KEY);
ALTER TABLE `group` ADD COLUMN IF NOT EXISTS parentId VARCHAR(64);
ALTER TABLE `group` ADD COLUMN IF NOT EXISTS code VARCHAR(200);
ALTER TABLE `group` ADD COLUMN IF NOT EXISTS name VARCHAR(200);
CREATE TABLE IF NOT EXISTS group_player_ref (id VARCHAR(64) NOT NULL PRIMARY KEY);
ALTER TABLE group_player_ref ADD COLUMN IF NOT EXISTS groupId VARCHAR(64);
ALTER TABLE group_player_ref ADD COLUMN IF NOT EXISTS playerId VARCHAR(64);
CREATE TABLE IF NOT EXISTS program_send (id VARCHAR(64) NOT NULL PRIMARY KEY);
ALTER TABLE program_send ADD COLUMN IF NOT EXISTS programId VARCHAR(64);
ALTER TABLE program_send ADD COLUMN IF NOT EXISTS deviceId VARCHAR(64);
ALTER TABLE program_send ADD COLUMN IF NOT EXISTS sendTime DATETIME;
CREATE TABLE IF NOT EXISTS sysconfig (tagkey VARCHAR(64) NOT NULL);
ALTER TABLE sysconfig ADD COLUMN IF NOT EXISTS value VARCHAR(200);
ALTER TABLE sysconfig ADD COLUMN IF NOT EXISTS name VARCHAR(200);
ALTER TABLE sysconfig ADD COLUMN IF NOT EXISTS state VARCHAR(2);
ALTER TABLE sysconfig ADD COLUMN IF NOT EXISTS remark VARCHAR(4000);
ALTER TABLE sysconfig ADD COLUMN IF NOT EXISTS createTime DATETIME;
ALTER TABLE sysconfig ADD COLUMN IF NOT EXISTS modifyTime DATETIME;
ALTER TABLE sysconfig ADD COLUMN IF NOT EXISTS createUserId VARCHAR(64);
ALTER TABLE sysconfig ADD COLUMN IF NOT EXISTS modifyUserId VARCHAR(64);




-- ==== borrowed by issue 11: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 12: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 13: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 14: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 15: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====
