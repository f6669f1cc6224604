-- Schema of the race database (DbPelvonia): the tables and columns the program reads and writes,
-- the saved queries Req_Prono1..15 as views, and the single Tarifs and Config rows. No race data ships.
-- Text columns compare without regard to case, as in Access.
CREATE TABLE Courses (Id INTEGER PRIMARY KEY, DateCourse TEXT, NomCourse TEXT COLLATE NOCASE, Partant INTEGER, Arrivee TEXT COLLATE NOCASE,
  PanierT TEXT COLLATE NOCASE, PanierQ TEXT COLLATE NOCASE, PanierK TEXT COLLATE NOCASE,
  BorneT TEXT COLLATE NOCASE, BorneQ TEXT COLLATE NOCASE, BorneK TEXT COLLATE NOCASE,
  SimulT TEXT COLLATE NOCASE, SimulQ TEXT COLLATE NOCASE, SimulK TEXT COLLATE NOCASE,
  Genre TEXT COLLATE NOCASE, Prix INTEGER, Lieu TEXT COLLATE NOCASE);
CREATE TABLE Cotes (Id INTEGER PRIMARY KEY, DateCourse TEXT, c1 REAL, c2 REAL, c3 REAL, c4 REAL, c5 REAL, c6 REAL, c7 REAL, c8 REAL, c9 REAL, c10 REAL, c11 REAL, c12 REAL, c13 REAL, c14 REAL, c15 REAL, c16 REAL, c17 REAL, c18 REAL, c19 REAL, c20 REAL, c21 REAL, c22 REAL, c23 REAL, c24 REAL, c25 REAL);
CREATE TABLE Points (Id INTEGER PRIMARY KEY, DateCourse TEXT, p1 INTEGER, p2 INTEGER, p3 INTEGER, p4 INTEGER, p5 INTEGER, p6 INTEGER, p7 INTEGER, p8 INTEGER, p9 INTEGER, p10 INTEGER, p11 INTEGER, p12 INTEGER, p13 INTEGER, p14 INTEGER, p15 INTEGER, p16 INTEGER, p17 INTEGER, p18 INTEGER, p19 INTEGER, p20 INTEGER, p21 INTEGER, p22 INTEGER, p23 INTEGER, p24 INTEGER, p25 INTEGER);
CREATE TABLE Prono1 (DateCourse TEXT, c1 TEXT, c2 TEXT, c3 TEXT, c4 TEXT, c5 TEXT, c6 TEXT, c7 TEXT, c8 TEXT);
CREATE TABLE Prono2 (DateCourse TEXT, c1 TEXT, c2 TEXT, c3 TEXT, c4 TEXT, c5 TEXT, c6 TEXT, c7 TEXT, c8 TEXT);
CREATE TABLE Prono3 (DateCourse TEXT, c1 TEXT, c2 TEXT, c3 TEXT, c4 TEXT, c5 TEXT, c6 TEXT, c7 TEXT, c8 TEXT);
CREATE TABLE Prono4 (DateCourse TEXT, c1 TEXT, c2 TEXT, c3 TEXT, c4 TEXT, c5 TEXT, c6 TEXT, c7 TEXT, c8 TEXT);
CREATE TABLE Prono5 (DateCourse TEXT, c1 TEXT, c2 TEXT, c3 TEXT, c4 TEXT, c5 TEXT, c6 TEXT, c7 TEXT, c8 TEXT);
CREATE TABLE Prono6 (DateCourse TEXT, c1 TEXT, c2 TEXT, c3 TEXT, c4 TEXT, c5 TEXT, c6 TEXT, c7 TEXT, c8 TEXT);
CREATE TABLE Prono7 (DateCourse TEXT, c1 TEXT, c2 TEXT, c3 TEXT, c4 TEXT, c5 TEXT, c6 TEXT, c7 TEXT, c8 TEXT);
CREATE TABLE Prono8 (DateCourse TEXT, c1 TEXT, c2 TEXT, c3 TEXT, c4 TEXT, c5 TEXT, c6 TEXT, c7 TEXT, c8 TEXT);
CREATE TABLE Prono9 (DateCourse TEXT, c1 TEXT, c2 TEXT, c3 TEXT, c4 TEXT, c5 TEXT, c6 TEXT, c7 TEXT, c8 TEXT);
CREATE TABLE Prono10 (DateCourse TEXT, c1 TEXT, c2 TEXT, c3 TEXT, c4 TEXT, c5 TEXT, c6 TEXT, c7 TEXT, c8 TEXT);
CREATE TABLE Prono11 (DateCourse TEXT, c1 TEXT, c2 TEXT, c3 TEXT, c4 TEXT, c5 TEXT, c6 TEXT, c7 TEXT, c8 TEXT);
CREATE TABLE Prono12 (DateCourse TEXT, c1 TEXT, c2 TEXT, c3 TEXT, c4 TEXT, c5 TEXT, c6 TEXT, c7 TEXT, c8 TEXT);
CREATE TABLE Prono13 (DateCourse TEXT, c1 TEXT, c2 TEXT, c3 TEXT, c4 TEXT, c5 TEXT, c6 TEXT, c7 TEXT, c8 TEXT);
CREATE TABLE Prono14 (DateCourse TEXT, c1 TEXT, c2 TEXT, c3 TEXT, c4 TEXT, c5 TEXT, c6 TEXT, c7 TEXT, c8 TEXT);
CREATE TABLE Prono15 (DateCourse TEXT, c1 TEXT, c2 TEXT, c3 TEXT, c4 TEXT, c5 TEXT, c6 TEXT, c7 TEXT, c8 TEXT);
CREATE VIEW Req_Prono1 AS SELECT p.c1, p.c2, p.c3, p.c4, p.c5, p.c6, p.c7, p.c8, c.DateCourse, c.Arrivee, c.Id FROM Prono1 p INNER JOIN Courses c ON c.DateCourse = p.DateCourse;
CREATE VIEW Req_Prono2 AS SELECT p.c1, p.c2, p.c3, p.c4, p.c5, p.c6, p.c7, p.c8, c.DateCourse, c.Arrivee, c.Id FROM Prono2 p INNER JOIN Courses c ON c.DateCourse = p.DateCourse;
CREATE VIEW Req_Prono3 AS SELECT p.c1, p.c2, p.c3, p.c4, p.c5, p.c6, p.c7, p.c8, c.DateCourse, c.Arrivee, c.Id FROM Prono3 p INNER JOIN Courses c ON c.DateCourse = p.DateCourse;
CREATE VIEW Req_Prono4 AS SELECT p.c1, p.c2, p.c3, p.c4, p.c5, p.c6, p.c7, p.c8, c.DateCourse, c.Arrivee, c.Id FROM Prono4 p INNER JOIN Courses c ON c.DateCourse = p.DateCourse;
CREATE VIEW Req_Prono5 AS SELECT p.c1, p.c2, p.c3, p.c4, p.c5, p.c6, p.c7, p.c8, c.DateCourse, c.Arrivee, c.Id FROM Prono5 p INNER JOIN Courses c ON c.DateCourse = p.DateCourse;
CREATE VIEW Req_Prono6 AS SELECT p.c1, p.c2, p.c3, p.c4, p.c5, p.c6, p.c7, p.c8, c.DateCourse, c.Arrivee, c.Id FROM Prono6 p INNER JOIN Courses c ON c.DateCourse = p.DateCourse;
CREATE VIEW Req_Prono7 AS SELECT p.c1, p.c2, p.c3, p.c4, p.c5, p.c6, p.c7, p.c8, c.DateCourse, c.Arrivee, c.Id FROM Prono7 p INNER JOIN Courses c ON c.DateCourse = p.DateCourse;
CREATE VIEW Req_Prono8 AS SELECT p.c1, p.c2, p.c3, p.c4, p.c5, p.c6, p.c7, p.c8, c.DateCourse, c.Arrivee, c.Id FROM Prono8 p INNER JOIN Courses c ON c.DateCourse = p.DateCourse;
CREATE VIEW Req_Prono9 AS SELECT p.c1, p.c2, p.c3, p.c4, p.c5, p.c6, p.c7, p.c8, c.DateCourse, c.Arrivee, c.Id FROM Prono9 p INNER JOIN Courses c ON c.DateCourse = p.DateCourse;
CREATE VIEW Req_Prono10 AS SELECT p.c1, p.c2, p.c3, p.c4, p.c5, p.c6, p.c7, p.c8, c.DateCourse, c.Arrivee, c.Id FROM Prono10 p INNER JOIN Courses c ON c.DateCourse = p.DateCourse;
CREATE VIEW Req_Prono11 AS SELECT p.c1, p.c2, p.c3, p.c4, p.c5, p.c6, p.c7, p.c8, c.DateCourse, c.Arrivee, c.Id FROM Prono11 p INNER JOIN Courses c ON c.DateCourse = p.DateCourse;
CREATE VIEW Req_Prono12 AS SELECT p.c1, p.c2, p.c3, p.c4, p.c5, p.c6, p.c7, p.c8, c.DateCourse, c.Arrivee, c.Id FROM Prono12 p INNER JOIN Courses c ON c.DateCourse = p.DateCourse;
CREATE VIEW Req_Prono13 AS SELECT p.c1, p.c2, p.c3, p.c4, p.c5, p.c6, p.c7, p.c8, c.DateCourse, c.Arrivee, c.Id FROM Prono13 p INNER JOIN Courses c ON c.DateCourse = p.DateCourse;
CREATE VIEW Req_Prono14 AS SELECT p.c1, p.c2, p.c3, p.c4, p.c5, p.c6, p.c7, p.c8, c.DateCourse, c.Arrivee, c.Id FROM Prono14 p INNER JOIN Courses c ON c.DateCourse = p.DateCourse;
CREATE VIEW Req_Prono15 AS SELECT p.c1, p.c2, p.c3, p.c4, p.c5, p.c6, p.c7, p.c8, c.DateCourse, c.Arrivee, c.Id FROM Prono15 p INNER JOIN Courses c ON c.DateCourse = p.DateCourse;
CREATE TABLE Tarifs (tarifT REAL, tarifQ REAL, tarifK REAL);
INSERT INTO Tarifs (tarifT, tarifQ, tarifK) VALUES (1, 1.3, 2);
CREATE TABLE Config (Email TEXT, KeyA TEXT, Vip TEXT, Ecran TEXT);
INSERT INTO Config (Email, KeyA, Vip, Ecran) VALUES ('', '', '', 'MARRON');
CREATE TABLE Programmes (ID INTEGER, NumDepart INTEGER, Depart TEXT, NomCourse TEXT, Partant INTEGER, Genre TEXT, Distance INTEGER, Prix INTEGER, isTierce BOOLEAN, Lieu TEXT, PRIMARY KEY (ID, NumDepart));
