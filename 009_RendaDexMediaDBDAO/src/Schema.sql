-- The database of the DAOs of 009 (RendaDex.Media.DBDAO) on MariaDB/MySQL: its tables, views and
-- stored procedures. build.sh drops the database, then loads this script. Each section below holds
-- what the DAOs of one issue need.
CREATE DATABASE IF NOT EXISTS `rendadex` DEFAULT CHARACTER SET utf8;
USE `rendadex`;




-- ==== issue 9: players ====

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




-- ==== issue 10: player passwords, player tree, player actions, player update tasks, queue, messages, sync groups ====




-- ==== issue 11: programs, program contents, program sending, program lines, program templates, categories, scheduling ====




-- ==== issue 12: time lines, time parts, timer shaft, resources, resource recipes, ads, RSS, data sources, data exchange ====




-- ==== issue 13: users, user attributes, roles, groups, shift managers, action logs, logs, debug logs, face logs ====




-- ==== issue 14: LED screens and WiFi boards ====




-- ==== issue 15: system settings, database upkeep, statistics, areas, weather, cache servers ====




-- ==== tests of issue 8 (RendaDex.DBUtility and BaseDAO): none; the tests make and drop their own tables ====




-- ==== borrowed by issue 9: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====

CREATE TABLE IF NOT EXISTS `group` (id VARCHAR(64) NOT NULL PRIMARY KEY);
ALTER TABLE `group` ADD COLUMN IF NOT EXISTS parentId VARCHAR(64);
ALTER TABLE `group` ADD COLUMN IF NOT EXISTS name VARCHAR(100);
CREATE TABLE IF NOT EXISTS group_player_ref (id VARCHAR(64) NOT NULL PRIMARY KEY);
ALTER TABLE group_player_ref ADD COLUMN IF NOT EXISTS groupId VARCHAR(64);
ALTER TABLE group_player_ref ADD COLUMN IF NOT EXISTS playerId VARCHAR(64);




-- ==== borrowed by issue 10: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 11: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 12: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 13: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 14: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====




-- ==== borrowed by issue 15: tables of other issues that its SQL uses (CREATE TABLE IF NOT EXISTS, then ADD COLUMN IF NOT EXISTS) ====
