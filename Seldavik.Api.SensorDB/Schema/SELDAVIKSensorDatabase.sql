-- Schema of an empty sensor database (SELDAVIKSensorDatabase.vdb5), in SQLite form, for the
-- VistaDB stand-in in stubs/VistaDB. Run it once on a new file, e.g.
--   sqlite3 SELDAVIKSensorDatabase.vdb5 < SELDAVIKSensorDatabase.sql
-- Identity columns are INT (read back as Int32) and get the row id from an AFTER INSERT trigger,
-- so that last_insert_rowid() returns the new id.

CREATE TABLE Version (
    VersionID NVARCHAR(20) NOT NULL,
    Description NVARCHAR(255) NULL,
    IsSeldavikDb BIT NOT NULL DEFAULT 0
);

CREATE TABLE Language (
    IsoCode NVARCHAR(2) NOT NULL PRIMARY KEY,
    Description NVARCHAR(100) NOT NULL,
    IsFallback BIT NOT NULL DEFAULT 0
);

CREATE TABLE Translation (
    TranslationID INT NOT NULL,
    IsoCode NVARCHAR(2) NOT NULL,
    Description NVARCHAR(255) NOT NULL,
    PRIMARY KEY (TranslationID, IsoCode)
);

CREATE TABLE Category (
    CategoryID INT UNIQUE,
    ParentID INT NULL,
    PositionNo INT NOT NULL DEFAULT 0,
    TranslationID INT NOT NULL,
    IsLocked BIT NOT NULL DEFAULT 0,
    IsDeletable BIT NOT NULL DEFAULT 1,
    InternalID INT NULL
);
CREATE TRIGGER Category_Identity AFTER INSERT ON Category WHEN NEW.CategoryID IS NULL
BEGIN
    UPDATE Category SET CategoryID = NEW.rowid WHERE rowid = NEW.rowid;
END;

CREATE TABLE Sensor (
    SensorID INT UNIQUE,
    SensorTypeID INT NOT NULL,
    UniqueName NVARCHAR(100) NOT NULL UNIQUE,
    TranslationID INT NOT NULL,
    CategoryID INT NOT NULL,
    CategoryPositionNo INT NOT NULL DEFAULT 0,
    ManufacturerName NVARCHAR(255) NULL,
    IsUserDefined BIT NOT NULL DEFAULT 1,
    ModelName NVARCHAR(255) NULL,
    CalibrationDate DATETIME NULL,
    CalibrationExpirationDate DATETIME NULL,
    CalibratedBy NVARCHAR(255) NULL,
    StorageLocation NVARCHAR(255) NULL,
    IsSingleUse BIT NOT NULL DEFAULT 0,
    SerialNumber NVARCHAR(255) NULL,
    Comment NVARCHAR(4000) NULL,
    PreferredChannelName NVARCHAR(255) NULL,
    Info NVARCHAR(4000) NULL,
    ExpectedShuntValue DECIMAL NOT NULL DEFAULT 0,
    NeedsScalingAdaptation BIT NOT NULL DEFAULT 0,
    LastModifiedDate DATETIME NOT NULL
);
CREATE TRIGGER Sensor_Identity AFTER INSERT ON Sensor WHEN NEW.SensorID IS NULL
BEGIN
    UPDATE Sensor SET SensorID = NEW.rowid WHERE rowid = NEW.rowid;
END;

-- The settings of the concrete sensor type (BridgeSensor.Wiring, CanBusSensor.MessageID, ...), one
-- row per property, the value in invariant culture (enumerations as their number).
CREATE TABLE SensorProperty (
    SensorID INT NOT NULL,
    Name NVARCHAR(100) NOT NULL,
    Value NVARCHAR(4000) NULL,
    PRIMARY KEY (SensorID, Name)
);

CREATE TABLE ThermoCoupleType (
    ThermoCoupleType NVARCHAR(10) NOT NULL PRIMARY KEY
);

CREATE TABLE Scaling (
    ScalingID INT UNIQUE,
    SensorID INT NOT NULL UNIQUE,
    ScalingTypeID INT NOT NULL,
    MinEngineeringRange DECIMAL NOT NULL,
    MaxEngineeringRange DECIMAL NOT NULL,
    IsEngineeringRangeRms BIT NOT NULL DEFAULT 0,
    EngineeringUnit NVARCHAR(50) NULL
);
CREATE TRIGGER Scaling_Identity AFTER INSERT ON Scaling WHEN NEW.ScalingID IS NULL
BEGIN
    UPDATE Scaling SET ScalingID = NEW.rowid WHERE rowid = NEW.rowid;
END;

CREATE TABLE PointScaling (
    ScalingID INT NOT NULL,
    PositionNo INT NOT NULL,
    X DECIMAL NOT NULL,
    Y DECIMAL NOT NULL,
    PRIMARY KEY (ScalingID, PositionNo)
);

CREATE TABLE PolynomialScaling (
    ScalingID INT NOT NULL,
    SegmentNo INT NOT NULL,
    MaxElectricalRange DECIMAL NOT NULL,
    SegmentStartX FLOAT NOT NULL,
    PRIMARY KEY (ScalingID, SegmentNo)
);

-- The terms of a polynomial segment; deleted together with their segment (ON DELETE CASCADE).
CREATE TABLE PolynomialSegment (
    ScalingID INT NOT NULL,
    SegmentNo INT NOT NULL,
    Exponent INT NOT NULL,
    Coefficient DECIMAL NOT NULL
);
CREATE TRIGGER PolynomialScaling_Cascade AFTER DELETE ON PolynomialScaling
BEGIN
    DELETE FROM PolynomialSegment WHERE ScalingID = OLD.ScalingID AND SegmentNo = OLD.SegmentNo;
END;

CREATE TABLE GageFactorScaling (
    ScalingID INT NOT NULL PRIMARY KEY,
    KFactor DECIMAL NOT NULL,
    BridgeFactor DECIMAL NOT NULL
);

CREATE TABLE CanBusScaling (
    ScalingID INT NOT NULL PRIMARY KEY,
    ScalingFactor DECIMAL NOT NULL,
    Offset DECIMAL NOT NULL
);

CREATE TABLE Descriptor (
    DescriptorID INT UNIQUE,
    SensorID INT NOT NULL,
    Description NVARCHAR(255) NULL,
    FileName NVARCHAR(255) NULL,
    Content IMAGE NULL
);
CREATE TRIGGER Descriptor_Identity AFTER INSERT ON Descriptor WHEN NEW.DescriptorID IS NULL
BEGIN
    UPDATE Descriptor SET DescriptorID = NEW.rowid WHERE rowid = NEW.rowid;
END;

-- What the code expects to find: one Version row, the fallback language and the root category.
INSERT INTO Version (VersionID, Description, IsSeldavikDb) VALUES ('1.0', 'Sensor database', 0);
INSERT INTO Language (IsoCode, Description, IsFallback) VALUES ('en', 'English', 1);
INSERT INTO Translation (TranslationID, IsoCode, Description) VALUES (0, 'en', 'Sensors');
INSERT INTO Category (ParentID, PositionNo, TranslationID, IsLocked, IsDeletable, InternalID) VALUES (NULL, 0, 0, 1, 0, NULL);
