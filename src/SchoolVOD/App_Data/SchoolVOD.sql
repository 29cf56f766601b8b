-- SchoolVOD database for MariaDB: tables, views, stored procedures, settings row.
SET NAMES utf8mb4;
-- Procedures keep the mode they are created in: quotes doubled, backslash is no escape.
SET sql_mode = 'NO_BACKSLASH_ESCAPES,STRICT_TRANS_TABLES';
DROP DATABASE IF EXISTS SchoolVOD;
CREATE DATABASE SchoolVOD CHARACTER SET utf8mb4;
USE SchoolVOD;

CREATE TABLE Users (UserID int AUTO_INCREMENT PRIMARY KEY, UserName varchar(50) NOT NULL UNIQUE, Password varchar(50) NOT NULL,
  RealName varchar(50), Uploads int NOT NULL DEFAULT 0, LoginTimes int NOT NULL DEFAULT 0, Active int NOT NULL DEFAULT 1);
CREATE TABLE Class (ClassID int AUTO_INCREMENT PRIMARY KEY, ClassName varchar(50) NOT NULL);
CREATE TABLE Subject (SubjectID int AUTO_INCREMENT PRIMARY KEY, SubjectName varchar(50) NOT NULL);
CREATE TABLE Video (VideoID int AUTO_INCREMENT PRIMARY KEY, VideoName varchar(200) NOT NULL, VideoFile varchar(200) NOT NULL,
  VideoTag varchar(100), FileSize varchar(50), ClassID int, SubjectID int, UserID int, Active int NOT NULL DEFAULT 1,
  Commend int NOT NULL DEFAULT 0, PlayCount int NOT NULL DEFAULT 0, AddTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP);
CREATE TABLE Affiche (ID int AUTO_INCREMENT PRIMARY KEY, Title varchar(200) NOT NULL, Content mediumtext,
  AddTime datetime NOT NULL DEFAULT CURRENT_TIMESTAMP);
CREATE TABLE Favorite (FavoriteID int AUTO_INCREMENT PRIMARY KEY, UserID int NOT NULL, VideoID int NOT NULL);
CREATE TABLE Grade (GradeID int AUTO_INCREMENT PRIMARY KEY, UserID int NOT NULL, VideoID int NOT NULL, Grade int NOT NULL);
CREATE TABLE Config (Copyright varchar(500), RegActive int NOT NULL DEFAULT 1, VideoActive int NOT NULL DEFAULT 1,
  PageSize int NOT NULL DEFAULT 10, AdminName varchar(50) NOT NULL, AdminPassword varchar(50) NOT NULL);
INSERT INTO Config VALUES ('© 学校视频点播系统', 1, 1, 10, 'admin', '21232F297A57A5A743894A0E4A801FC3');

CREATE VIEW View_Video AS SELECT v.*, c.ClassName, s.SubjectName, u.UserName FROM Video v
  LEFT JOIN Class c ON c.ClassID = v.ClassID LEFT JOIN Subject s ON s.SubjectID = v.SubjectID LEFT JOIN Users u ON u.UserID = v.UserID;
CREATE VIEW View_Favorite AS SELECT f.FavoriteID, f.UserID, w.VideoID, w.VideoName, w.VideoFile, w.VideoTag, w.FileSize,
  w.ClassID, w.SubjectID, w.Active, w.Commend, w.PlayCount, w.AddTime, w.ClassName, w.SubjectName, w.UserName,
  w.UserID AS UploaderID FROM Favorite f JOIN View_Video w ON w.VideoID = f.VideoID;

-- Parameters shadow same-named columns, so columns are always qualified.
DELIMITER //
CREATE PROCEDURE Paging(TableName varchar(100), FieldName varchar(100), PageSize int, PageIndex int, doCount int,
  strWhere varchar(4000), OrderType int)
BEGIN
  DECLARE w varchar(4100) DEFAULT IF(IFNULL(strWhere, '') = '', '', CONCAT(' WHERE ', strWhere));
  DECLARE t varchar(110) DEFAULT CONCAT('`', REPLACE(TableName, '`', ''), '`');
  DECLARE d varchar(5) DEFAULT IF(OrderType = 1, ' DESC', '');
  DECLARE n int DEFAULT IF(IFNULL(PageSize, 0) < 1, 10, PageSize);
  IF IFNULL(doCount, 0) = 1 THEN
    EXECUTE IMMEDIATE CONCAT('SELECT COUNT(*) AS Total FROM ', t, w);
  ELSE
    EXECUTE IMMEDIATE CONCAT('SELECT * FROM ', t, w, ' ORDER BY ',
      IF(IFNULL(FieldName, '') = '', '1', CONCAT('`', REPLACE(FieldName, '`', ''), '`')), d, ', 1', d,
      ' LIMIT ', (GREATEST(IFNULL(PageIndex, 1), 1) - 1) * n, ', ', n);
  END IF;
END//

CREATE PROCEDURE Admin_Login()
  SELECT c.AdminName, c.AdminPassword FROM Config c LIMIT 1//

CREATE PROCEDURE Admin_Config(Action varchar(20), Copyright varchar(500), RegActive int, VideoActive int, PageSize int,
  AdminName varchar(50), AdminPassword varchar(50))
BEGIN
  IF Action = 'List' THEN SELECT * FROM Config;
  ELSEIF Action = 'Update' THEN UPDATE Config c SET c.Copyright = Copyright, c.RegActive = IFNULL(RegActive, c.RegActive),
    c.VideoActive = IFNULL(VideoActive, c.VideoActive), c.PageSize = IFNULL(PageSize, c.PageSize);
  ELSEIF Action = 'AdminName' THEN UPDATE Config c SET c.AdminName = AdminName;
  ELSEIF Action = 'AdminPassword' THEN UPDATE Config c SET c.AdminPassword = AdminPassword;
  END IF;
END//

CREATE PROCEDURE Admin_Class(Action varchar(20), ClassName varchar(50))
BEGIN
  IF Action = 'Add' THEN INSERT INTO Class (ClassName) VALUES (ClassName);
  ELSEIF Action = 'Select' THEN SELECT c.ClassID, c.ClassName FROM Class c ORDER BY c.ClassID;
  END IF;
END//

CREATE PROCEDURE Admin_Subject(Action varchar(20), SubjectName varchar(50))
BEGIN
  IF Action = 'Add' THEN INSERT INTO Subject (SubjectName) VALUES (SubjectName);
  ELSEIF Action = 'Select' THEN SELECT s.SubjectID, s.SubjectName FROM Subject s ORDER BY s.SubjectID;
  END IF;
END//

CREATE PROCEDURE Admin_Affiche(Action varchar(20), ID int, Title varchar(200), Content mediumtext)
BEGIN
  IF Action = 'Add' THEN INSERT INTO Affiche (Title, Content) VALUES (Title, Content);
  ELSEIF Action = 'Select' THEN SELECT a.ID, a.Title, a.Content, a.AddTime FROM Affiche a WHERE a.ID = ID;
  ELSEIF Action = 'Update' THEN UPDATE Affiche a SET a.Title = Title, a.Content = Content WHERE a.ID = ID;
  END IF;
END//

-- Deletes a video with its favourites and grades; the uploader loses one upload.
CREATE PROCEDURE Video_Delete(VideoID int, UserID int)
BEGIN
  DELETE FROM Video WHERE Video.VideoID = VideoID;
  IF ROW_COUNT() > 0 THEN
    DELETE FROM Favorite WHERE Favorite.VideoID = VideoID;
    DELETE FROM Grade WHERE Grade.VideoID = VideoID;
    UPDATE Users u SET u.Uploads = u.Uploads - 1 WHERE u.UserID = UserID AND u.Uploads > 0;
  END IF;
END//

CREATE PROCEDURE Admin_Video(Action varchar(20), VideoID int, UserID int, VideoName varchar(200), VideoTag varchar(100),
  ClassID int, SubjectID int, Active int, Commend int)
BEGIN
  IF Action = 'Play' THEN SELECT * FROM View_Video w WHERE w.VideoID = VideoID;
  ELSEIF Action = 'Select' THEN SELECT v.VideoFile, v.UserID FROM Video v WHERE v.VideoID = VideoID;
  ELSEIF Action = 'Edit' THEN
    SELECT v.VideoName, v.VideoTag, v.ClassID, v.SubjectID, v.Active, v.Commend FROM Video v WHERE v.VideoID = VideoID;
  ELSEIF Action = 'Update' THEN UPDATE Video v SET v.VideoName = VideoName, v.VideoTag = VideoTag, v.ClassID = ClassID,
    v.SubjectID = SubjectID, v.Active = IFNULL(Active, v.Active), v.Commend = IFNULL(Commend, v.Commend) WHERE v.VideoID = VideoID;
  ELSEIF Action = 'Delete' THEN CALL Video_Delete(VideoID, UserID);
  END IF;
END//

CREATE PROCEDURE User_Login(Action varchar(20), UserName varchar(50), UserID int)
BEGIN
  IF Action = 'Select' THEN SELECT u.UserID, u.UserName, u.Password, u.Active FROM Users u WHERE u.UserName = UserName;
  ELSEIF Action = 'Login' THEN UPDATE Users u SET u.LoginTimes = u.LoginTimes + 1 WHERE u.UserID = UserID;
  END IF;
END//

CREATE PROCEDURE User_Welcome(Action varchar(20), UserID int)
BEGIN
  IF Action = 'UserInfo' THEN SELECT u.UserName, u.RealName, u.Uploads, u.LoginTimes,
    (SELECT COUNT(*) FROM Video v WHERE v.Active = 1) AS VideoTotal,
    (SELECT COUNT(*) FROM Video v WHERE v.Active = 1 AND v.Commend = 1) AS CommendTotal,
    (SELECT COUNT(*) FROM Users n) AS UserTotal FROM Users u WHERE u.UserID = UserID;
  ELSEIF Action = 'Flash' THEN
    SELECT v.VideoID, v.VideoFile, v.VideoName FROM Video v WHERE v.Active = 1 ORDER BY v.VideoID DESC LIMIT 5;
  ELSEIF Action = 'Affiche' THEN SELECT a.ID, a.Title, a.AddTime FROM Affiche a ORDER BY a.ID DESC LIMIT 8;
  ELSEIF Action = 'VidoeCommend' THEN
    SELECT * FROM View_Video w WHERE w.Active = 1 AND w.Commend = 1 ORDER BY w.VideoID DESC LIMIT 8;
  END IF;
END//

CREATE PROCEDURE User_Affiche(ID int)
  SELECT a.ID, a.Title, a.Content, a.AddTime FROM Affiche a WHERE a.ID = ID//

CREATE PROCEDURE User_VideoPlay(ID int)
BEGIN
  UPDATE Video v SET v.PlayCount = v.PlayCount + 1 WHERE v.VideoID = ID;
  SELECT * FROM View_Video w WHERE w.VideoID = ID;
END//

-- Other active videos with the same tag: PlayCount counts them, Play lists them.
CREATE PROCEDURE User_VideoTag(Action varchar(20), ID int)
BEGIN
  IF Action = 'PlayCount' THEN SELECT COUNT(*) AS Total FROM Video o JOIN Video v ON v.VideoTag = o.VideoTag
    WHERE v.VideoID = ID AND o.VideoID <> ID AND o.Active = 1;
  ELSEIF Action = 'Play' THEN SELECT w.* FROM View_Video w JOIN Video v ON v.VideoTag = w.VideoTag
    WHERE v.VideoID = ID AND w.VideoID <> ID AND w.Active = 1 ORDER BY w.VideoID DESC LIMIT 10;
  END IF;
END//

CREATE PROCEDURE User_ClassVideo(Type varchar(20))
BEGIN
  IF Type = 'Class' THEN SELECT c.ClassID, c.ClassName FROM Class c ORDER BY c.ClassID;
  ELSEIF Type = 'Subject' THEN SELECT s.SubjectID, s.SubjectName FROM Subject s ORDER BY s.SubjectID;
  ELSEIF Type = 'Tag' THEN SELECT DISTINCT v.VideoTag FROM Video v WHERE v.Active = 1 ORDER BY v.VideoTag;
  END IF;
END//

CREATE PROCEDURE User_Favorite(Action varchar(20), UserID int, VideoID int, FavoriteID int)
BEGIN
  IF Action = 'Add' THEN INSERT INTO Favorite (UserID, VideoID) SELECT UserID, VideoID FROM DUAL
    WHERE NOT EXISTS (SELECT 1 FROM Favorite f WHERE f.UserID = UserID AND f.VideoID = VideoID);
  ELSEIF Action = 'Delete' THEN DELETE FROM Favorite WHERE Favorite.FavoriteID = FavoriteID;
  END IF;
END//

-- One grade per user and video; grading again replaces it.
CREATE PROCEDURE User_Grade(UserID int, VideoID int, Grade int)
BEGIN
  UPDATE Grade g SET g.Grade = Grade WHERE g.UserID = UserID AND g.VideoID = VideoID;
  IF ROW_COUNT() = 0 THEN INSERT INTO Grade (UserID, VideoID, Grade) VALUES (UserID, VideoID, Grade); END IF;
END//

CREATE PROCEDURE User_Download(VideoID int)
  SELECT v.VideoFile FROM Video v WHERE v.VideoID = VideoID//

CREATE PROCEDURE User_Video_Add(SubjectID int, ClassID int, UserID int, VideoName varchar(200), VideoFile varchar(200),
  VideoTag varchar(100), FileSize varchar(50), Active int)
BEGIN
  INSERT INTO Video (SubjectID, ClassID, UserID, VideoName, VideoFile, VideoTag, FileSize, Active)
    VALUES (SubjectID, ClassID, UserID, VideoName, VideoFile, VideoTag, FileSize,
    IFNULL(Active, (SELECT c.VideoActive FROM Config c LIMIT 1)));
  UPDATE Users u SET u.Uploads = u.Uploads + 1 WHERE u.UserID = UserID;
END//

-- Update: only the uploader's own video; another's is an error.
CREATE PROCEDURE User_VideoEdit(Action varchar(20), VideoID int, UserID int, VideoName varchar(200), VideoTag varchar(100),
  ClassID int, SubjectID int)
BEGIN
  IF Action = 'List' THEN SELECT v.VideoName, v.VideoTag, v.ClassID, v.SubjectID FROM Video v WHERE v.VideoID = VideoID;
  ELSEIF Action = 'Update' THEN
    IF NOT EXISTS (SELECT 1 FROM Video v WHERE v.VideoID = VideoID AND v.UserID = UserID) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Not the uploader';
    END IF;
    UPDATE Video v SET v.VideoName = VideoName, v.VideoTag = VideoTag, v.ClassID = ClassID,
    v.SubjectID = SubjectID WHERE v.VideoID = VideoID;
  END IF;
END//

CREATE PROCEDURE User_MyVideo_Delete(Action varchar(20), VideoID int, UserID int)
BEGIN
  IF Action = 'List' THEN SELECT v.VideoFile FROM Video v WHERE v.VideoID = VideoID;
  ELSEIF Action = 'Delete' THEN CALL Video_Delete(VideoID, UserID);
  END IF;
END//
DELIMITER ;
