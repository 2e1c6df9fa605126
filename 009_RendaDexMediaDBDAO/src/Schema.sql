-- The database of the DAOs of 009 (RendaDex.Media.DBDAO) on MariaDB/MySQL: its tables, views and
-- stored procedures. build.sh drops the database, then loads this script. Each section below holds
-- what the DAOs of one issue need.
CREATE DATABASE IF NOT EXISTS `rendadex` DEFAULT CHARACTER SET utf8;
USE `rendadex`;




-- ==== issue 9: players ====




-- ==== issue 10: player passwords, player tree, player actions, player update tasks, queue, messages, sync groups ====




-- ==== issue 11: programs, program contents, program sending, program lines, program templates, categories, scheduling ====

-- Programs (ProgramDAO) and program templates (ProgramTemplateDAO) have the same columns; both
-- join category for its name.
CREATE TABLE `program` (
  `id` VARCHAR(64) NOT NULL PRIMARY KEY,
  `name` VARCHAR(255),
  `state` VARCHAR(50),
  `bak0` VARCHAR(255),
  `bak1` VARCHAR(255),
  `bak2` VARCHAR(255),
  `bak3` VARCHAR(255),
  `bak4` VARCHAR(255),
  `bak5` VARCHAR(255),
  `bak6` VARCHAR(255),
  `bak7` VARCHAR(255),
  `bak8` VARCHAR(255),
  `bak9` VARCHAR(255),
  `remark` VARCHAR(255),
  `createTime` DATETIME,
  `modifyTime` DATETIME,
  `createUserId` VARCHAR(64),
  `modifyUserId` VARCHAR(64),
  `categoryId` VARCHAR(64)
);

CREATE TABLE `template` LIKE `program`;

-- The content of a program or template, stored in chunks numbered by `order`.
CREATE TABLE `program_content` (
  `id` VARCHAR(64) NOT NULL PRIMARY KEY,
  `programId` VARCHAR(64),
  `order` INT,
  `content` MEDIUMTEXT,
  `remark` VARCHAR(255)
);

CREATE TABLE `template_content` (
  `id` VARCHAR(64) NOT NULL PRIMARY KEY,
  `templateId` VARCHAR(64),
  `order` INT,
  `content` TEXT,
  `remark` VARCHAR(255)
);

-- A program sent to a player (ProgramSendDAO); each one is also logged in program_send_log, with
-- who sent it and whether the program had been sent before.
CREATE TABLE `program_send` (
  `id` VARCHAR(64) NOT NULL PRIMARY KEY,
  `programId` VARCHAR(64),
  `name` VARCHAR(255),
  `deviceId` VARCHAR(64),
  `type` VARCHAR(50),
  `sendState` VARCHAR(50),
  `checkState` VARCHAR(50),
  `len` INT,
  `beginTime` DATETIME,
  `endTime` DATETIME,
  `sendUserId` VARCHAR(64),
  `checkUserId` VARCHAR(64),
  `uncheckUserId` VARCHAR(64),
  `cancelUserId` VARCHAR(64),
  `sendTime` DATETIME,
  `checkTime` DATETIME,
  `uncheckTime` DATETIME,
  `cancelTime` DATETIME,
  `data` TEXT,
  `priority` INT,
  `order` INT,
  `batch` VARCHAR(64),
  `downloadStatus` VARCHAR(16)
);

CREATE TABLE `program_send_log` LIKE `program_send`;
ALTER TABLE `program_send_log` ADD COLUMN `account` VARCHAR(64), ADD COLUMN `userName` VARCHAR(255), ADD COLUMN `isProgramAlreadySend` VARCHAR(8);

-- When a program goes on and off line, on which weekdays and players (ProgramLineDAO).
CREATE TABLE `program_line` (
  `id` VARCHAR(64) NOT NULL PRIMARY KEY,
  `programId` VARCHAR(64),
  `programName` VARCHAR(255),
  `begintime` DATETIME,
  `endtime` DATETIME,
  `weeks` VARCHAR(64),
  `deviceids` TEXT,
  `playerIds` TEXT
);

-- Categories of programs, templates and schedules (CategoryDAO).
CREATE TABLE `category` (
  `id` VARCHAR(64) NOT NULL PRIMARY KEY,
  `name` VARCHAR(64),
  `type` VARCHAR(64),
  `remark` VARCHAR(64)
);

-- Schedules and the programs each one plays (SchedulingDAO, SchedulingContentDAO).
CREATE TABLE `scheduling` (
  `id` VARCHAR(64) NOT NULL PRIMARY KEY,
  `name` VARCHAR(128),
  `createUserId` VARCHAR(64),
  `createTime` DATETIME,
  `modifyUserId` VARCHAR(64),
  `modifyTime` DATETIME,
  `remark` VARCHAR(256),
  `categoryId` VARCHAR(64)
);

CREATE TABLE `scheduling_content` (
  `id` VARCHAR(64) NOT NULL PRIMARY KEY,
  `schedulingId` VARCHAR(64),
  `programId` VARCHAR(64),
  `name` VARCHAR(128),
  `beginTime` DATETIME,
  `endTime` DATETIME
);



-- ==== issue 12: time lines, time parts, timer shaft, resources, resource recipes, ads, RSS, data sources, data exchange ====




-- ==== issue 13: users, user attributes, roles, groups, shift managers, action logs, logs, debug logs, face logs ====




-- ==== issue 14: LED screens and WiFi boards ====




-- ==== issue 15: system settings, database upkeep, statistics, areas, weather, cache servers ====




-- ==== tests of issue 8 (RendaDex.DBUtility and BaseDAO): none; the tests make and drop their own tables ====




-- ==== borrowed by issue 9: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 10: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 11: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====

CREATE TABLE IF NOT EXISTS `player` (`id` VARCHAR(64) NOT NULL PRIMARY KEY);
ALTER TABLE `player` ADD COLUMN IF NOT EXISTS `deviceId` VARCHAR(64);
ALTER TABLE `player` ADD COLUMN IF NOT EXISTS `name` VARCHAR(255);
ALTER TABLE `player` ADD COLUMN IF NOT EXISTS `state` INT;
CREATE TABLE IF NOT EXISTS `player_attribute` (`id` VARCHAR(64) NOT NULL PRIMARY KEY);
ALTER TABLE `player_attribute` ADD COLUMN IF NOT EXISTS `playerId` VARCHAR(64);
ALTER TABLE `player_attribute` ADD COLUMN IF NOT EXISTS `name` VARCHAR(255);
ALTER TABLE `player_attribute` ADD COLUMN IF NOT EXISTS `value` VARCHAR(255);



-- ==== borrowed by issue 12: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 13: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 14: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 15: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====
