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

-- Users, their roles and groups (UserDAO, RoleDAO, GroupDAO, UserAttrDAO).
CREATE TABLE `user` (
  `id` VARCHAR(64) NOT NULL PRIMARY KEY,
  `account` VARCHAR(64),
  `password` VARCHAR(128),
  `name` VARCHAR(128),
  `code` VARCHAR(64),
  `state` CHAR(1),
  `expiredTime` DATETIME,
  `createUserId` VARCHAR(40),
  `createTime` DATETIME,
  `modifyUserId` VARCHAR(40),
  `modifyTime` DATETIME,
  `remark` VARCHAR(50),
  `bak0` VARCHAR(300), `bak1` VARCHAR(300), `bak2` VARCHAR(300), `bak3` VARCHAR(300), `bak4` VARCHAR(300),
  `bak5` VARCHAR(300), `bak6` VARCHAR(300), `bak7` VARCHAR(300), `bak8` VARCHAR(300), `bak9` VARCHAR(300)
);
CREATE TABLE `weixinuser` (`userId` VARCHAR(64) NOT NULL, KEY (`userId`));
CREATE TABLE `user_attr` (
  `id` VARCHAR(64) NOT NULL PRIMARY KEY,
  `userId` VARCHAR(64),
  `name` VARCHAR(64),
  `value` VARCHAR(256),
  `nameDesc` VARCHAR(256),
  `valueDesc` VARCHAR(256),
  KEY (`userId`, `name`)
);
CREATE TABLE `role` (`id` VARCHAR(64) NOT NULL PRIMARY KEY, `name` VARCHAR(128), `state` CHAR(1));
CREATE TABLE `role_permission` (`id` VARCHAR(64) NOT NULL PRIMARY KEY, `roleId` VARCHAR(64), `permissionId` VARCHAR(64), KEY (`roleId`));
CREATE TABLE `role_user_ref` (`id` VARCHAR(64) NOT NULL PRIMARY KEY, `userId` VARCHAR(64), `roleId` VARCHAR(64), KEY (`userId`), KEY (`roleId`));
CREATE TABLE `group` (
  `id` VARCHAR(64) NOT NULL PRIMARY KEY,
  `parentId` VARCHAR(64),
  `code` VARCHAR(64),
  `name` VARCHAR(128),
  `desc` VARCHAR(256),
  `remark` VARCHAR(64),
  KEY (`parentId`)
);
CREATE TABLE `group_user_ref` (`id` VARCHAR(64) NOT NULL PRIMARY KEY, `userId` VARCHAR(64), `groupId` VARCHAR(64), KEY (`userId`), KEY (`groupId`));
CREATE TABLE `group_player_ref` (`id` VARCHAR(64) NOT NULL PRIMARY KEY, `groupId` VARCHAR(64), `playerId` VARCHAR(64), KEY (`groupId`), KEY (`playerId`));

-- Shift rosters (ShiftManagerDAO) and the operators' action log (ActionLogDAO).
CREATE TABLE `shiftmanager` (
  `ID` VARCHAR(64) NOT NULL PRIMARY KEY,
  `Week` VARCHAR(64),
  `TerminalName` VARCHAR(64),
  `Name` VARCHAR(64),
  `Photo` VARCHAR(128),
  `CreateTime` DATETIME
);
CREATE TABLE `actionlog` (
  `id` VARCHAR(100) NOT NULL PRIMARY KEY,
  `type` VARCHAR(100),
  `account` VARCHAR(100),
  `userName` VARCHAR(100),
  `ip` VARCHAR(100),
  `actions` VARCHAR(100),
  `time` DATETIME,
  `createTime` DATETIME,
  KEY (`time`)
);

-- Play logs, debug logs and face logs of the terminals (LogsDAO, DebugsDAO, FaceLogDAO). logs and
-- face_logs take the rows inserted under the default names of NewMemoryTable(); the daily tables
-- logs_yyyyMMdd and face_logs_yyyyMMdd, which the queries read, are made by the DAOs' CreateTable
-- with the same columns.
CREATE TABLE `logs` (
  `deviceID` VARCHAR(64) NOT NULL,
  `logdate` DATETIME NOT NULL,
  `category` VARCHAR(20),
  `programID` VARCHAR(64),
  `itemtype` VARCHAR(20),
  `item` VARCHAR(500),
  `len` BIGINT UNSIGNED DEFAULT 0,
  KEY (`deviceID`, `logdate`)
) DEFAULT CHARSET=utf8 COLLATE=utf8_bin;
CREATE TABLE `debugs` (
  `deviceID` VARCHAR(64) NOT NULL,
  `debugdate` DATETIME NOT NULL,
  `item` VARCHAR(300),
  `content` VARCHAR(1000),
  KEY (`deviceID`, `debugdate`)
);
CREATE TABLE `face_logs` (
  `id` VARCHAR(64) NOT NULL PRIMARY KEY,
  `deviceId` VARCHAR(64) NOT NULL,
  `logDate` DATETIME NOT NULL,
  `category` VARCHAR(64),
  `programId` VARCHAR(64),
  `itemType` VARCHAR(64),
  `item` VARCHAR(1000),
  `gender` INT,
  `ageString` VARCHAR(64),
  `batchNo` VARCHAR(64),
  `bk` VARCHAR(1000),
  `bk1` VARCHAR(1000),
  `bk2` VARCHAR(1000)
) DEFAULT CHARSET=utf8 COLLATE=utf8_bin;

DELIMITER ;;
-- One page of the play logs (LogsDAO.FindPage) in the daily table of beginDate's day, newest first:
-- those of the devices in deviceIds (joined by commas) between beginDate and endDate and, when type
-- is given, of that item type (lowercased, as LogsDAO.GetCount does), with the names of their
-- player and program. totalCount is the number of all such rows. No daily table: no rows.
CREATE PROCEDURE `proc_play_log`(IN deviceIds TEXT, IN type VARCHAR(100), IN beginDate DATETIME, IN endDate DATETIME,
  IN startIndex INT, IN limitSize INT, OUT totalCount INT)
BEGIN
  DECLARE source VARCHAR(100) DEFAULT CONCAT('logs_', DATE_FORMAT(beginDate, '%Y%m%d'));
  SET source = IF(EXISTS (SELECT 1 FROM information_schema.tables WHERE table_schema = DATABASE() AND table_name = source),
    CONCAT('`', source, '`'), '(SELECT * FROM logs WHERE FALSE)');
  SET @play_deviceIds = deviceIds, @play_type = LOWER(IFNULL(type, '')), @play_begin = beginDate, @play_end = endDate,
    @play_start = startIndex, @play_limit = limitSize;
  SET @play_rows = CONCAT(' FROM ', source, ' a WHERE FIND_IN_SET(a.deviceID, @play_deviceIds)',
    ' AND a.logdate BETWEEN @play_begin AND @play_end AND (@play_type = '''' OR a.itemtype = @play_type)');
  SET @play_sql = CONCAT('SELECT COUNT(*) INTO @play_total', @play_rows);
  PREPARE statement FROM @play_sql; EXECUTE statement; DEALLOCATE PREPARE statement;
  SET totalCount = @play_total;
  SET @play_sql = CONCAT('SELECT a.category, a.deviceID, a.len, a.logdate, a.programID, a.itemtype, a.item,',
    ' (SELECT name FROM player p WHERE p.deviceId = a.deviceID LIMIT 1) AS pName,',
    ' (SELECT name FROM program g WHERE g.id = a.programID LIMIT 1) AS proName', @play_rows,
    ' ORDER BY a.logdate DESC LIMIT ?, ?');
  PREPARE statement FROM @play_sql; EXECUTE statement USING @play_start, @play_limit; DEALLOCATE PREPARE statement;
END;;

-- The face statistics of FaceLogDAO.FaceStatAge, FaceStatPlayer and FaceStatTimeGroup (its
-- FaceStatItemType calls issue 15's proc_face_stat_itemType, which this follows) over the daily
-- tables face_logs_yyyyMMdd of the days from beginDate to endDate: the rows of the devices in
-- deviceIds (quoted ids joined by commas, e.g. 'd1','d2') between the two times, grouped by the
-- expression label, each group with its label, its name (the expression name, when given), its
-- viewers (distinct batchNo), the men among them (gender 1) and the women (gender 0); one page in
-- the order of the labels. totalCount is the number of groups.
CREATE PROCEDURE `proc_face_stat`(IN label TEXT, IN name TEXT, IN deviceIds TEXT, IN beginDate DATETIME,
  IN endDate DATETIME, IN startIndex INT, IN limitSize INT, OUT totalCount INT)
BEGIN
  DECLARE on_day DATE DEFAULT DATE(beginDate);
  DECLARE sources TEXT DEFAULT 'SELECT NULL deviceId, NULL logDate, NULL gender, NULL ageString, NULL batchNo FROM DUAL WHERE FALSE';
  WHILE on_day <= DATE(endDate) DO
    IF EXISTS (SELECT 1 FROM information_schema.tables WHERE table_schema = DATABASE()
        AND table_name = CONCAT('face_logs_', DATE_FORMAT(on_day, '%Y%m%d'))) THEN
      SET sources = CONCAT(sources, ' UNION ALL SELECT deviceId, logDate, gender, ageString, batchNo FROM face_logs_', DATE_FORMAT(on_day, '%Y%m%d'));
    END IF;
    SET on_day = on_day + INTERVAL 1 DAY;
  END WHILE;
  SET @face_groups = CONCAT('SELECT ', label, ' AS label', IFNULL(CONCAT(', ', name, ' AS name'), ''),
    ', COUNT(DISTINCT batchNo) AS total, COUNT(DISTINCT CASE WHEN gender = 1 THEN batchNo END) AS man,',
    ' COUNT(DISTINCT CASE WHEN gender = 0 THEN batchNo END) AS woman FROM (', sources, ') a',
    ' WHERE FIND_IN_SET(CONCAT(CHAR(39 USING utf8), deviceId, CHAR(39 USING utf8)), ?) AND logDate BETWEEN ? AND ?',
    ' GROUP BY label');
  SET @face_sql = CONCAT('SELECT COUNT(*) INTO @face_total FROM (', @face_groups, ') t');
  PREPARE face_groups FROM @face_sql;
  EXECUTE face_groups USING deviceIds, beginDate, endDate;
  SET totalCount = @face_total;
  SET @face_sql = CONCAT(@face_groups, ' ORDER BY label LIMIT ?, ?');
  PREPARE face_groups FROM @face_sql;
  EXECUTE face_groups USING deviceIds, beginDate, endDate, startIndex, limitSize;
  DEALLOCATE PREPARE face_groups;
END;;

-- By age in tens of years (ageString holds the age): labels 0-9, 10-19, ...
CREATE PROCEDURE `proc_face_stat_ageGroup`(IN deviceIds TEXT, IN beginDate DATETIME, IN endDate DATETIME,
  IN startIndex INT, IN limitSize INT, OUT totalCount INT)
  CALL proc_face_stat('CONCAT(FLOOR(a.ageString / 10) * 10, ''-'', FLOOR(a.ageString / 10) * 10 + 9)', NULL,
    deviceIds, beginDate, endDate, startIndex, limitSize, totalCount);;

-- By device, named by its player.
CREATE PROCEDURE `proc_face_stat_device`(IN deviceIds TEXT, IN beginDate DATETIME, IN endDate DATETIME,
  IN startIndex INT, IN limitSize INT, OUT totalCount INT)
  CALL proc_face_stat('a.deviceId', '(SELECT name FROM player p WHERE p.deviceId = a.deviceId LIMIT 1)',
    deviceIds, beginDate, endDate, startIndex, limitSize, totalCount);;

-- By hour of the day: labels 00:00 to 23:00.
CREATE PROCEDURE `proc_face_stat_timeGroup`(IN deviceIds TEXT, IN beginDate DATETIME, IN endDate DATETIME,
  IN startIndex INT, IN limitSize INT, OUT totalCount INT)
  CALL proc_face_stat('DATE_FORMAT(a.logDate, ''%H:00'')', NULL,
    deviceIds, beginDate, endDate, startIndex, limitSize, totalCount);;
DELIMITER ;




-- ==== issue 14: LED screens and WiFi boards ====




-- ==== issue 15: system settings, database upkeep, statistics, areas, weather, cache servers ====




-- ==== tests of issue 8 (RendaDex.DBUtility and BaseDAO): none; the tests make and drop their own tables ====




-- ==== borrowed by issue 9: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 10: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 11: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 12: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 13: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====

CREATE TABLE IF NOT EXISTS `player` (`id` VARCHAR(64) NOT NULL PRIMARY KEY);
ALTER TABLE `player` ADD COLUMN IF NOT EXISTS `deviceId` VARCHAR(64);
ALTER TABLE `player` ADD COLUMN IF NOT EXISTS `name` VARCHAR(128);
CREATE TABLE IF NOT EXISTS `program` (`id` VARCHAR(64) NOT NULL PRIMARY KEY);
ALTER TABLE `program` ADD COLUMN IF NOT EXISTS `name` VARCHAR(128);




-- ==== borrowed by issue 14: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 15: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====
