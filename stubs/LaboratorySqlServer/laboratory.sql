-- Stand-in for the laboratory's SQL Server, used by tests and local runs: the seed of the
-- "Laboratory" database, rebuilt in SQLite at every start. Batches are separated by lines holding
-- only GO; table batches are plain SQLite, the function batch is T-SQL run by the server.
--
-- Receptions (Persian year 1404), month tables recepttestc0401 and recepttestc0402:
--   R1 14040100001  signed, approved, delivered to answering, NIC valid, complete
--   R2 14040100002  not signed, not approved, NIC valid, INCOMPLETE (empty result in a normal section)
--   R3 14040100003  signed, not approved, NIC empty, booklet B-1003
--   R4 14040100004  signed, not approved, NIC 1234567890 (invalid check digit), complete
--   R5 14040200001  signed, approved, NIC valid, complete; only line 1 (no LOINC, test code 812345) is sendable
--   R6 14040200002  not signed, approved, delivered to answering, NIC valid, complete; 'Negative' with a
--                   range description only
--
-- Expected receptions for 1404/01/01 .. 1404/02/31, after the program drops unsendable rows:
--   Signed               R1, R4, R5
--   Completed            R1, R4, R5, R6
--   DeliveredToAnswering R1
--   Approved             R1, R5, R6
--   Beta                 R1, R2, R3, R4, R5, R6

CREATE TABLE Reception (
    chrReceptID text PRIMARY KEY, chrReceptDate text, chrReceptTime text, chrBirthDate text,
    vchFname1 text, vchLname1 text, vchAddTel1 text, vchCellPhone1 text, vchBookNum text, vchNIC text,
    tinInsurID integer, vchIssuerHID text, vchTrackingCode text, bitSex bit, intDoctorID integer,
    bitSigned bit, bitApproved bit);

CREATE TABLE recepttestc0401 (
    chrReceptID text, chrSaveDate text, sinTestID integer, sinRelatedTest integer, vchResult text,
    chrStatus text, binRangeID integer, sinLineNum integer, bitInactive bit, bitPrintSection bit,
    tinIsFree integer);

CREATE TABLE recepttestc0402 (
    chrReceptID text, chrSaveDate text, sinTestID integer, sinRelatedTest integer, vchResult text,
    chrStatus text, binRangeID integer, sinLineNum integer, bitInactive bit, bitPrintSection bit,
    tinIsFree integer);

CREATE TABLE Test (sinTestID integer PRIMARY KEY, vchLoincCode text, vchTestCode3 text, vchShortName text, sinUnitID integer, tinSectionID integer);
CREATE TABLE Unit (sinUnitID integer PRIMARY KEY, vchUnitDesc text);
CREATE TABLE TestRange (binRangeID integer PRIMARY KEY, fltfromNorm real, fltToNorm real, vchRangeDesc text);
CREATE TABLE Doctor (intDoctorID integer PRIMARY KEY, vchDoctorName text, vchDoctorCode text, sinSpecID integer);
CREATE TABLE Speciality (sinSpecID integer PRIMARY KEY, vchSpecDesc text, vchSpecCode text);
CREATE TABLE Insurance (tinInsurID integer PRIMARY KEY, bitIsTamin bit, bitIsKhadamat bit, bitIsArtesh bit);
CREATE TABLE Setting (vchDoctorCode text);
CREATE TABLE Section (tinSectionID integer PRIMARY KEY, tinSectionTypeID integer);
CREATE TABLE AnsDeliveryToAnswering (chrReceptID text);

INSERT INTO Reception VALUES
    ('14040100001', '1404/01/10', '08:30', '1365/04/12', 'علی', 'احمدی', '02188776655', '09121234567', '', '0499370899', 1, NULL, NULL, 1, 1, 1, 1),
    ('14040100002', '1404/01/15', '09:10', '1370/11/03', 'مریم', 'رضایی', '02133445566', '09351234567', '', '0012345679', 2, NULL, NULL, 0, 2, 0, 0),
    ('14040100003', '1404/01/20', '10:45', '1358/02/28', 'حسن', 'کریمی', '03132221100', '09131112233', 'B-1003', '', 3, NULL, NULL, 1, 1, 1, 0),
    ('14040100004', '1404/01/25', '11:20', '1380/07/19', 'زهرا', 'محمدی', '05138889900', '09151234567', '', '1234567890', 1, NULL, NULL, 0, 2, 1, 0),
    ('14040200001', '1404/02/05', '08:05', '1362/09/30', 'رضا', 'حسینی', '04135556677', '09141234567', '', '0067749828', 4, NULL, NULL, 1, 1, 1, 1),
    ('14040200002', '1404/02/10', '12:00', '1375/01/01', 'فاطمه', 'موسوی', '07136667788', '09171234567', '', '0010350829', 2, NULL, NULL, 0, 2, 0, 1);

-- chrReceptID, chrSaveDate, sinTestID, sinRelatedTest, vchResult, chrStatus, binRangeID, sinLineNum,
-- bitInactive, bitPrintSection, tinIsFree
INSERT INTO recepttestc0401 VALUES
    ('14040100001', '1404/01/10', 1, 0, '12.5', 'F', 1, 1, 0, 1, 0),
    ('14040100001', '1404/01/10', 2, 0, 'Positive', 'F', 999, 2, 0, 1, 0),  -- no such range
    ('14040100001', '1404/01/10', 6, 0, '', 'F', NULL, 3, 0, 1, NULL),       -- section type 12: ignored
    ('14040100002', '1404/01/15', 3, 0, '5.1', 'F', 2, 1, 0, 1, 0),
    ('14040100002', '1404/01/15', 7, 0, '', 'F', 6, 2, 0, 1, NULL),          -- makes R2 incomplete
    ('14040100003', '1404/01/20', 8, 0, '7', 'F', 5, 1, 0, 1, 0),
    ('14040100004', '1404/01/25', 1, 0, '14.1', 'F', 1, 1, 0, 1, 0);

INSERT INTO recepttestc0402 VALUES
    ('14040200001', '1404/02/05', 4, 0, '7.0', 'F', 4, 1, 0, 1, 0),          -- no LOINC, code 812345: kept
    ('14040200001', '1404/02/05', 1, 0, '*', 'F', 1, 2, 0, 1, 0),            -- placeholder: dropped
    ('14040200001', '1404/02/05', 3, 0, '3.3', 'F', NULL, 3, 0, 1, 0),       -- no range: dropped
    ('14040200001', '1404/02/05', 5, 0, '9', 'F', 7, 4, 0, 1, 0),            -- no LOINC, code 123: dropped
    ('14040200002', '1404/02/10', 2, 0, 'Negative', 'F', 3, 1, 0, 1, 1);

INSERT INTO Test VALUES
    (1, '718-7', '', 'HGB', 1, 1),
    (2, '5196-1', '', 'HBsAg', NULL, 2),
    (3, '2823-3', '', 'K', 5, 3),
    (4, NULL, '812345', 'ESR', 3, 1),
    (5, '', '123', 'UA', 2, 3),
    (6, NULL, '', 'Comment', NULL, 4),
    (7, '2160-0', '', 'Creatinine', 2, 3),
    (8, '3016-3', '', 'TSH', 4, 3);

INSERT INTO Unit VALUES (1, 'g/dL'), (2, 'mg/dL'), (3, 'mm/h'), (4, 'mIU/L'), (5, 'mmol/L');

INSERT INTO TestRange VALUES
    (1, 10, 20, '10 - 20'),
    (2, 3.5, 5.1, '3.5 - 5.1'),
    (3, NULL, NULL, 'Negative'),
    (4, 0, 15, '0 - 15'),
    (5, 0.4, 4, '0.4 - 4.0'),
    (6, 0.6, 1.3, '0.6 - 1.3'),
    (7, 2, 7, '2 - 7');

INSERT INTO Doctor VALUES (1, 'سارا نوری', '45821', 1), (2, 'امیر صادقی', '51347', 2);
INSERT INTO Speciality VALUES (1, 'پزشک عمومی', '1'), (2, 'متخصص داخلی', '7');
INSERT INTO Insurance VALUES (1, 1, 0, 0), (2, 0, 1, 0), (3, 0, 0, 1), (4, 0, 0, 0);
INSERT INTO Setting VALUES ('98765');
INSERT INTO Section VALUES (1, 1), (2, 2), (3, 3), (4, 12);
INSERT INTO AnsDeliveryToAnswering VALUES ('14040100001'), ('14040200002');
GO
CREATE FUNCTION [dbo].[ReceptIsApproved] (@InputID char(11))
RETURNS bit
AS
BEGIN
    DECLARE @IsApproved bit

    IF EXISTS (SELECT 1 FROM Reception WHERE chrReceptID = @InputID AND bitApproved = 1)
        SET @IsApproved = 1
    ELSE
        SET @IsApproved = 0

    RETURN @IsApproved
END
GO
