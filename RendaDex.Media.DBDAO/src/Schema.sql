-- The database of the DAOs of 009 (RendaDex.Media.DBDAO) on MariaDB/MySQL: its tables and stored
-- procedures. build.sh drops the database, then loads this script. Each section below holds
-- what one group of DAOs needs.
CREATE DATABASE IF NOT EXISTS `rendadex` DEFAULT CHARACTER SET utf8;
USE `rendadex`;




-- ==== players ====

-- Players (terminals). state: 1 online, 0 offline (2 playing and 3 stopped are also written);
-- variation: 0 unchanged, other values mark a change the player has to take up.
CREATE TABLE player (
  id VARCHAR(64) NOT NULL PRIMARY KEY,
  name VARCHAR(255),
  deviceId VARCHAR(64) NOT NULL,
  createTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  state INT UNSIGNED NOT NULL DEFAULT 0,
  refreshTime DATETIME,
  variation TINYINT NOT NULL DEFAULT 0,
  sdinfo VARCHAR(500),
  sdtime DATETIME,
  screenstate INT,
  screentime DATETIME,
  sysdatetime VARCHAR(100),
  setscreentime VARCHAR(100),
  setmachinetime VARCHAR(100),
  exescreentime VARCHAR(100),
  exemachinetime VARCHAR(100),
  sysmemory VARCHAR(100),
  syscpu VARCHAR(100),
  syssd VARCHAR(100),
  bk1 VARCHAR(100),
  bk2 VARCHAR(100),
  bk3 VARCHAR(100),
  KEY (deviceId)
);

-- Named values of a player (lastonlinetime, registered, registercode, code, switch, uptime, reboot,
-- platform, ...), several rows of one name allowed.
CREATE TABLE player_attribute (
  id VARCHAR(64) NOT NULL PRIMARY KEY,
  playerId VARCHAR(64),
  name VARCHAR(255),
  value TEXT,
  remark VARCHAR(100),
  KEY (playerId, name)
);

-- One row each time a device reports a change (variation -1 when it went offline).
CREATE TABLE player_variation (
  id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  deviceId VARCHAR(64),
  logdate DATETIME,
  variation TINYINT,
  KEY (deviceId, logdate)
);

-- Time online and time running of a device, in milliseconds, per log date.
CREATE TABLE player_online (
  id VARCHAR(64) NOT NULL PRIMARY KEY,
  deviceId VARCHAR(64),
  logdate DATETIME,
  onlineTime BIGINT,
  KEY (deviceId, logdate)
);

CREATE TABLE player_runtime (
  id VARCHAR(64) NOT NULL PRIMARY KEY,
  deviceId VARCHAR(64),
  logdate DATETIME,
  runtime BIGINT,
  KEY (deviceId, logdate)
);

-- The state of every player for PlayerDAO.ExportPlayerState: device id, name, state and the name
-- of its group (empty when it has none), one row per player and group.
DELIMITER //
CREATE PROCEDURE proc_player_state()
BEGIN
  SELECT p.deviceId, p.name, p.state, IFNULL(g.name, '') AS groupName
  FROM player p
  LEFT JOIN group_player_ref r ON r.playerId = p.id
  LEFT JOIN `group` g ON g.id = r.groupId
  ORDER BY groupName, p.name;
END //
DELIMITER ;




-- ==== player passwords, player tree, player actions, player update tasks, queue, messages, sync groups ====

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




-- ==== programs, program contents, program sending, program lines, program templates, categories, scheduling ====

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



-- ==== time lines, time parts, timer shaft, resources, resource recipes, ads, RSS, data sources, data exchange ====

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




-- ==== users, user attributes, roles, groups, shift managers, action logs, logs, debug logs, face logs ====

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
-- FaceStatItemType calls proc_face_stat_itemType, below, which this follows) over the daily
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




-- ==== LED screens and WiFi boards ====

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
  modifytime DATETIME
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




-- ==== system settings, database upkeep, statistics, areas, weather, cache servers ====

-- These tables are MyISAM: DatabaseDAO repairs and optimizes tables, which InnoDB does not do.
-- sysconfig has no key of its own: its DAO matches rows by tagkey, value and name in any mix. Its
-- readers take createTime and modifyTime at ordinals 7 and 8 of select *, so they stand there.
CREATE TABLE sysconfig (
  `tagkey` VARCHAR(50),
  `value` VARCHAR(200),
  `name` VARCHAR(200),
  `state` VARCHAR(2),
  `remark` VARCHAR(4000),
  `createUserId` VARCHAR(64),
  `modifyUserId` VARCHAR(64),
  `createTime` DATETIME,
  `modifyTime` DATETIME,
  KEY (`tagkey`)
) ENGINE=MyISAM;

-- shouldCollect holds 'y' or 'n'; url is the city id that weather and currentWeather rows carry.
CREATE TABLE area (
  `id` VARCHAR(64) PRIMARY KEY,
  `parentId` VARCHAR(64),
  `name` VARCHAR(64),
  `displayName` VARCHAR(64),
  `url` VARCHAR(64),
  `level` INT NOT NULL DEFAULT 0,
  `cityX` VARCHAR(64),
  `cityY` VARCHAR(64),
  `shouldCollect` VARCHAR(2) NOT NULL DEFAULT 'n'
) ENGINE=MyISAM;

CREATE TABLE weather (
  `id` VARCHAR(64) PRIMARY KEY,
  `cityId` VARCHAR(64),
  `date` DATETIME,
  `dayWeather` VARCHAR(64),
  `nightWeather` VARCHAR(64),
  `maxTemperature` INT,
  `minTemperature` INT,
  `wind` VARCHAR(64),
  `windDescription` VARCHAR(64),
  `collectTime` DATETIME,
  `issueTime` DATETIME,
  `displayName` VARCHAR(64),
  KEY (`cityId`)
) ENGINE=MyISAM;

CREATE TABLE `currentWeather` (
  `id` VARCHAR(64) PRIMARY KEY,
  `cityId` VARCHAR(64),
  `windDirection` VARCHAR(20),
  `windLevel` INT,
  `humidity` VARCHAR(64),
  `temperature` VARCHAR(10),
  `collectTime` DATETIME,
  `issueTime` DATETIME,
  `displayName` VARCHAR(64),
  KEY (`cityId`)
) ENGINE=MyISAM;

-- The key is given by the caller (CacheServerModel.dbID).
CREATE TABLE cache_server (
  `id` BIGINT PRIMARY KEY,
  `ip` VARCHAR(64),
  `port` INT NOT NULL DEFAULT 0,
  `name` VARCHAR(200),
  `remark` VARCHAR(1000),
  `lastModifiedUser` VARCHAR(200),
  `lastModifiedTime` DATETIME
) ENGINE=MyISAM;

CREATE TABLE cacheserver_resource (
  `rsid` BIGINT NOT NULL,
  `csid` BIGINT NOT NULL,
  `status` INT NOT NULL DEFAULT 0,
  PRIMARY KEY (`rsid`, `csid`)
) ENGINE=MyISAM;

-- Play statistics: the rows of logs summed per device, program, item and day (or hour); len sums
-- the play lengths and times counts the plays. proc_statistic_day and proc_statistic_hour fill them.
CREATE TABLE logs_day (
  `deviceId` VARCHAR(64) NOT NULL,
  `programId` VARCHAR(64) NOT NULL DEFAULT '',
  `logdate` DATE NOT NULL,
  `item` VARCHAR(500) NOT NULL DEFAULT '',
  `itemtype` VARCHAR(20) NOT NULL DEFAULT '',
  `len` BIGINT NOT NULL DEFAULT 0,
  `times` BIGINT NOT NULL DEFAULT 0,
  KEY (`deviceId`, `logdate`)
) ENGINE=MyISAM;

CREATE TABLE logs_hour (
  `deviceId` VARCHAR(64) NOT NULL,
  `programId` VARCHAR(64) NOT NULL DEFAULT '',
  `logdate` DATE NOT NULL,
  `loghour` INT NOT NULL,
  `item` VARCHAR(500) NOT NULL DEFAULT '',
  `itemtype` VARCHAR(20) NOT NULL DEFAULT '',
  `len` BIGINT NOT NULL DEFAULT 0,
  `times` BIGINT NOT NULL DEFAULT 0,
  KEY (`deviceId`, `logdate`)
) ENGINE=MyISAM;

DELIMITER $$

-- Sums anew every hour from the hour of begin_time to the hour of end_time, replacing what
-- logs_hour held for those hours, so a second run over the same time changes nothing.
-- effect_count: the rows written.
CREATE PROCEDURE proc_statistic_hour(IN begin_time DATETIME, IN end_time DATETIME, OUT effect_count INT)
BEGIN
  DECLARE from_time DATETIME DEFAULT DATE_FORMAT(begin_time, '%Y-%m-%d %H:00:00');
  DECLARE to_time DATETIME DEFAULT DATE_FORMAT(end_time, '%Y-%m-%d %H:00:00') + INTERVAL 1 HOUR;
  DELETE FROM logs_hour
    WHERE TIMESTAMP(logdate) + INTERVAL loghour HOUR >= from_time AND TIMESTAMP(logdate) + INTERVAL loghour HOUR < to_time;
  INSERT INTO logs_hour (deviceId, programId, logdate, loghour, item, itemtype, len, times)
    SELECT deviceID, IFNULL(programID, ''), DATE(logdate), HOUR(logdate), IFNULL(item, ''), IFNULL(itemtype, ''), SUM(IFNULL(len, 0)), COUNT(*)
    FROM logs WHERE logdate >= from_time AND logdate < to_time
    GROUP BY deviceID, IFNULL(programID, ''), DATE(logdate), HOUR(logdate), IFNULL(item, ''), IFNULL(itemtype, '');
  SET effect_count = ROW_COUNT();
END$$

-- The same for whole days, from the day of begin_time to the day of end_time, into logs_day.
CREATE PROCEDURE proc_statistic_day(IN begin_time DATETIME, IN end_time DATETIME, OUT effect_count INT)
BEGIN
  DECLARE from_date DATE DEFAULT DATE(begin_time);
  DECLARE to_date DATE DEFAULT DATE(end_time) + INTERVAL 1 DAY;
  DELETE FROM logs_day WHERE logdate >= from_date AND logdate < to_date;
  INSERT INTO logs_day (deviceId, programId, logdate, item, itemtype, len, times)
    SELECT deviceID, IFNULL(programID, ''), DATE(logdate), IFNULL(item, ''), IFNULL(itemtype, ''), SUM(IFNULL(len, 0)), COUNT(*)
    FROM logs WHERE logdate >= from_date AND logdate < to_date
    GROUP BY deviceID, IFNULL(programID, ''), DATE(logdate), IFNULL(item, ''), IFNULL(itemtype, '');
  SET effect_count = ROW_COUNT();
END$$

-- Face logs per item type over the daily face_logs_yyyyMMdd tables of the days asked for: the item
-- type, then the viewers (distinct batchNo), the men (gender 1) and the women (gender 0), most
-- viewers first. deviceIds is a list of quoted ids, such as 'a','b'. totalCount: the item types.
CREATE PROCEDURE proc_face_stat_itemType(IN deviceIds TEXT, IN beginDate DATETIME, IN endDate DATETIME,
  IN startIndex INT, IN limitSize INT, OUT totalCount INT)
BEGIN
  DECLARE on_day DATE DEFAULT DATE(beginDate);
  DECLARE sources TEXT DEFAULT 'SELECT NULL itemType, NULL gender, NULL batchNo, NULL deviceId, NULL logDate FROM DUAL WHERE FALSE';
  WHILE on_day <= DATE(endDate) DO
    IF EXISTS (SELECT 1 FROM information_schema.tables WHERE table_schema = DATABASE()
        AND table_name = CONCAT('face_logs_', DATE_FORMAT(on_day, '%Y%m%d'))) THEN
      SET sources = CONCAT(sources, ' UNION ALL SELECT itemType, gender, batchNo, deviceId, logDate FROM face_logs_', DATE_FORMAT(on_day, '%Y%m%d'));
    END IF;
    SET on_day = on_day + INTERVAL 1 DAY;
  END WHILE;
  SET @face_stat = CONCAT('SELECT itemType, COUNT(DISTINCT batchNo) total,',
    ' COUNT(DISTINCT CASE WHEN gender = 1 THEN batchNo END) man, COUNT(DISTINCT CASE WHEN gender = 0 THEN batchNo END) woman',
    ' FROM (', sources, ') f WHERE FIND_IN_SET(CONCAT(CHAR(39 USING utf8), deviceId, CHAR(39 USING utf8)), ?) AND logDate BETWEEN ? AND ? GROUP BY itemType');
  SET @face_count = CONCAT('SELECT COUNT(*) INTO @face_total FROM (', @face_stat, ') g');
  PREPARE face_statement FROM @face_count;
  EXECUTE face_statement USING deviceIds, beginDate, endDate;
  SET totalCount = @face_total;
  SET @face_stat = CONCAT(@face_stat, ' ORDER BY total DESC LIMIT ?, ?');
  PREPARE face_statement FROM @face_stat;
  EXECUTE face_statement USING deviceIds, beginDate, endDate, startIndex, limitSize;
  DEALLOCATE PREPARE face_statement;
END$$

-- Action logs between the dates, of one account when i_Account is given and of user names holding
-- i_likeUserName when that is given. i_dataType '0': how often each account did each action;
-- '1': each action, latest first.
CREATE PROCEDURE proc_stat_actionlog(IN i_beginDate DATETIME, IN i_endDate DATETIME, IN i_dataType VARCHAR(10),
  IN i_Account VARCHAR(100), IN i_likeUserName VARCHAR(100))
BEGIN
  IF i_dataType = '0' THEN
    SELECT actions AS Actions, COUNT(*) AS loginCount, account AS Account, userName AS UserName FROM actionlog
    WHERE `time` BETWEEN i_beginDate AND i_endDate AND (IFNULL(i_Account, '') = '' OR account = i_Account)
      AND (IFNULL(i_likeUserName, '') = '' OR userName LIKE CONCAT('%', i_likeUserName, '%'))
    GROUP BY account, userName, actions ORDER BY loginCount DESC;
  ELSE
    SELECT userName AS UserName, actions AS Actions, `time` AS `Time`, account AS Account FROM actionlog
    WHERE `time` BETWEEN i_beginDate AND i_endDate AND (IFNULL(i_Account, '') = '' OR account = i_Account)
      AND (IFNULL(i_likeUserName, '') = '' OR userName LIKE CONCAT('%', i_likeUserName, '%'))
    ORDER BY `time` DESC;
  END IF;
END$$

-- Player actions (clicks) of the devices between the dates, limited to the contents listed in
-- i_actionContents and to contents holding i_likeActionContent when those are given.
-- i_dataType '0': the clicks per content; '1': each click with its player's name, latest first.
CREATE PROCEDURE proc_stat_player_action(IN i_deviceIds TEXT, IN i_actionContents TEXT, IN i_beginDate DATETIME,
  IN i_endDate DATETIME, IN i_dataType VARCHAR(10), IN i_likeActionContent VARCHAR(100))
BEGIN
  IF i_dataType = '0' THEN
    SELECT a.Content AS content, COUNT(*) AS clickCount FROM player_action a
    WHERE FIND_IN_SET(a.DeviceId, i_deviceIds) AND a.ActionTime BETWEEN i_beginDate AND i_endDate
      AND (IFNULL(i_actionContents, '') = '' OR FIND_IN_SET(a.Content, i_actionContents))
      AND (IFNULL(i_likeActionContent, '') = '' OR a.Content LIKE CONCAT('%', i_likeActionContent, '%'))
    GROUP BY a.Content ORDER BY clickCount DESC;
  ELSE
    SELECT a.DeviceId AS deviceId, p.name AS name, a.Content AS content, a.ActionTime AS ActionTime, a.Ip AS ip
    FROM player_action a LEFT JOIN player p ON p.deviceId = a.DeviceId
    WHERE FIND_IN_SET(a.DeviceId, i_deviceIds) AND a.ActionTime BETWEEN i_beginDate AND i_endDate
      AND (IFNULL(i_actionContents, '') = '' OR FIND_IN_SET(a.Content, i_actionContents))
      AND (IFNULL(i_likeActionContent, '') = '' OR a.Content LIKE CONCAT('%', i_likeActionContent, '%'))
    ORDER BY a.ActionTime DESC;
  END IF;
END$$

-- Programs sent to the devices between the dates, by the accounts of i_accounts when given.
-- i_dataType '0': how many programs each account sent; '1': each program sent, latest first.
CREATE PROCEDURE proc_stat_program_send_log(IN i_deviceIds TEXT, IN i_accounts TEXT, IN i_beginDate DATETIME,
  IN i_endDate DATETIME, IN i_dataType VARCHAR(10))
BEGIN
  IF i_dataType = '0' THEN
    SELECT account AS sendUserAccount, userName AS sendUserName, COUNT(DISTINCT programId) AS updateProgramCount
    FROM program_send_log
    WHERE FIND_IN_SET(deviceId, i_deviceIds) AND sendTime BETWEEN i_beginDate AND i_endDate
      AND (IFNULL(i_accounts, '') = '' OR FIND_IN_SET(account, i_accounts))
    GROUP BY account, userName ORDER BY updateProgramCount DESC;
  ELSE
    SELECT DISTINCT account AS sendUserAccount, userName AS sendUserName, `name` AS programName, sendTime
    FROM program_send_log
    WHERE FIND_IN_SET(deviceId, i_deviceIds) AND sendTime BETWEEN i_beginDate AND i_endDate
      AND (IFNULL(i_accounts, '') = '' OR FIND_IN_SET(account, i_accounts))
    ORDER BY sendTime DESC;
  END IF;
END$$

-- The groups and the players as one flat list: a group's ParentId is its parent group, a player's
-- (its id is the device id) the group it is in, or '' when it is in none.
CREATE PROCEDURE proc_stat_player_group()
BEGIN
  SELECT g.id AS id, IFNULL(g.parentId, '') AS ParentId, g.name AS Name, '1' AS IsGroup, '0' AS IsChecked, IFNULL(g.code, '') AS Code
  FROM `group` g
  UNION ALL
  SELECT p.deviceId, IFNULL(r.groupId, ''), p.name, '0', '0', IFNULL(g.code, '')
  FROM player p LEFT JOIN group_player_ref r ON r.playerId = p.id LEFT JOIN `group` g ON g.id = r.groupId;
END$$

-- One row per group and player of that group or of a group below it: the group (its level is 1 at
-- the top), the group below that holds the player (downGroupId), and the player.
CREATE PROCEDURE proc_stat_player_group2()
BEGIN
  WITH RECURSIVE levels AS (
    SELECT id, 1 AS lvl FROM `group` WHERE IFNULL(parentId, '') = ''
    UNION ALL
    SELECT g.id, l.lvl + 1 FROM `group` g JOIN levels l ON g.parentId = l.id
  ), below AS (
    SELECT id AS mainId, id AS downId FROM `group`
    UNION ALL
    SELECT b.mainId, g.id FROM `group` g JOIN below b ON g.parentId = b.downId
  )
  SELECT m.id AS mainGroupId, m.name AS mainGroupName, m.code AS mainGroupCode, l.lvl AS mainGroupLevel,
    b.downId AS downGroupId, p.deviceId AS deviceId, p.name AS deviceName
  FROM below b JOIN `group` m ON m.id = b.mainId JOIN levels l ON l.id = m.id
    JOIN group_player_ref r ON r.groupId = b.downId JOIN player p ON p.id = r.playerId
  ORDER BY l.lvl, m.id, p.deviceId;
END$$

-- The players of the devices with their time online on i_day, in whole minutes (player_online keeps
-- milliseconds). isQualified is '1' when the player was online that day, else '0'; onlineTime and
-- logDate are NULL for a player with no record of that day.
CREATE PROCEDURE proc_stat_player_online_offline(IN i_deviceIds TEXT, IN i_day DATETIME)
BEGIN
  SELECT p.deviceId AS deviceId, p.name AS name, o.onlineTime AS onlineTime,
    IF(IFNULL(o.onlineTime, 0) > 0, '1', '0') AS isQualified, DATE_FORMAT(o.logDate, '%Y-%m-%d') AS logDate
  FROM player p LEFT JOIN (
    SELECT deviceId, MIN(logdate) AS logDate, FLOOR(SUM(onlineTime) / 60000) AS onlineTime FROM player_online
    WHERE logdate >= DATE(i_day) AND logdate < DATE(i_day) + INTERVAL 1 DAY GROUP BY deviceId
  ) o ON o.deviceId = p.deviceId
  WHERE FIND_IN_SET(p.deviceId, i_deviceIds)
  ORDER BY p.name;
END$$

DELIMITER ;
