-- The device database (database.db3) that SqliteDatabaseHandler and MemoryBanksDatabaseHandler read.
-- The build turns this file into database.db3 with the sqlite3 tool (DatabaseHandler.csproj) and
-- copies it next to every program and test that references DatabaseHandler, where
-- SqliteDataAccess.DatabasePath looks for it. It is stored unencrypted (no SQLite codec here; the
-- password in the connection string is ignored).
-- The schema holds the tables and columns the handlers' queries read; the rows are two example
-- drivers, one DALI and one NFC, with a few features, parameters and access levels.

-- Drivers -------------------------------------------------------------------------------------

-- Value is the connectivity code the device layer queries with (empty for DALI and NFC gear, the
-- HID codes for HID devices); Protocol is the name of the protocol.
CREATE TABLE SupportedDriverProtocols (
    Id INTEGER PRIMARY KEY,
    Value TEXT NOT NULL,
    Protocol TEXT NOT NULL,
    ProtocolNotes TEXT);

-- Who sees a driver version: Expert sees all, Education all but 1, the other profiles only 0.
CREATE TABLE DeviceProfileVisibility (
    Id INTEGER PRIMARY KEY,
    Value TEXT NOT NULL);

CREATE TABLE DeviceSpecificConfigurations (
    Id INTEGER PRIMARY KEY,
    DeviceId INTEGER NOT NULL,
    Diagnostic BLOB NOT NULL);

CREATE TABLE Device (
    Id INTEGER PRIMARY KEY,
    Name TEXT NOT NULL,
    NameNotes TEXT,
    ProtocolId INTEGER NOT NULL REFERENCES SupportedDriverProtocols(Id),
    DeviceConfigId INTEGER NOT NULL REFERENCES DeviceSpecificConfigurations(Id));

-- Version is the firmware version the gear reports ("2.0" finds 2); Containerfile is the
-- memory-map text of the version (ASCII, stored as a BLOB; the XML that FileHandler's MemoryMapper
-- reads, here memory bank 0 as IEC 62386-102 lays it out); TwelveNc is read as a hex string.
CREATE TABLE DeviceVersions (
    DeviceId INTEGER NOT NULL REFERENCES Device(Id),
    Version INTEGER NOT NULL,
    VersionNotes TEXT,
    TwelveNc INTEGER NOT NULL,
    Containerfile BLOB NOT NULL,
    DeviceProfileVisibility INTEGER NOT NULL REFERENCES DeviceProfileVisibility(Id),
    PackageName TEXT,
    PackageId INTEGER,
    ReleaseDate DATETIME);

-- Device specific parameters, linked to the configuration of the device through ParameterId.
CREATE TABLE SupportedDriverParameterValues (
    Id INTEGER PRIMARY KEY,
    Value TEXT NOT NULL);

CREATE TABLE SupportedDriverConfigurations (
    Id INTEGER PRIMARY KEY,
    ParameterId INTEGER NOT NULL REFERENCES DeviceSpecificConfigurations(Id),
    Name TEXT NOT NULL,
    ParameterValue INTEGER REFERENCES SupportedDriverParameterValues(Id));

-- Access levels -------------------------------------------------------------------------------

CREATE TABLE AccessLevelAvailability (
    Id INTEGER PRIMARY KEY,
    Value TEXT NOT NULL);

-- Id is the DALI access level; a password is 7 byte values separated by colons.
CREATE TABLE AccessLevels (
    Id INTEGER NOT NULL,
    DeviceConfigurationId INTEGER NOT NULL REFERENCES DeviceSpecificConfigurations(Id),
    PolicyId INTEGER NOT NULL REFERENCES AccessLevelAvailability(Id),
    Password TEXT NOT NULL,
    PRIMARY KEY (Id, DeviceConfigurationId));

-- Features ------------------------------------------------------------------------------------

-- Value is the FeatureType number (None 0, Beta1 1, ..., General 4).
CREATE TABLE SupportedFeatureTypes (
    Id INTEGER PRIMARY KEY,
    Value INTEGER NOT NULL,
    Name TEXT);

-- Features (with a type), device flags (Supports...) and parameter names (no type).
CREATE TABLE SupportedFeatures (
    Id INTEGER PRIMARY KEY,
    Value TEXT NOT NULL,
    TypeId INTEGER REFERENCES SupportedFeatureTypes(Id));

CREATE TABLE SupportedDeviceFeatures (
    DeviceId INTEGER NOT NULL REFERENCES Device(Id),
    FeatureId INTEGER NOT NULL REFERENCES SupportedFeatures(Id),
    PRIMARY KEY (DeviceId, FeatureId));

CREATE TABLE SupportedFeatureParameterValues (
    Id INTEGER PRIMARY KEY,
    Value TEXT NOT NULL);

-- Every feature a device supports has at least one parameter with a read value.
CREATE TABLE SupportedFeatureParameters (
    Id INTEGER PRIMARY KEY,
    FeatureId INTEGER NOT NULL REFERENCES SupportedFeatures(Id),
    ParameterId INTEGER NOT NULL REFERENCES SupportedFeatures(Id),
    ParameterReadValue INTEGER REFERENCES SupportedFeatureParameterValues(Id));

-- The feature queries (GetFeaturesForDevice*) give a row per link of a supported feature, which
-- the device layer reads as a feature: Name its id, Value (the default read value) its script,
-- TypeId its version, Id (ParameterId) its id extension, IsVisible its DALI access level. A link
-- with a default read value gives a second row (Value '', TypeId the raw ParameterType), so the
-- example links have none, each type's Value is its Id, and each feature has one link.
CREATE TABLE SupportedFeatureParameterTypes (
    Id INTEGER PRIMARY KEY,
    Value INTEGER NOT NULL,
    Name TEXT);

CREATE TABLE SupportedFeatureLinks (
    Id INTEGER PRIMARY KEY,
    FeatureID INTEGER NOT NULL REFERENCES SupportedFeatures(Id),
    ParameterId INTEGER REFERENCES SupportedFeatures(Id),
    DefaultReadValue INTEGER REFERENCES SupportedFeatureParameterValues(Id),
    ParameterType INTEGER NOT NULL REFERENCES SupportedFeatureParameterTypes(Id));

CREATE TABLE LevelVisibility (
    Id INTEGER PRIMARY KEY,
    Value INTEGER NOT NULL);

-- A parameter of a device (configuration) that needs an access level: Value is its password.
CREATE TABLE DeviceFeatureLevelLinks (
    Id INTEGER PRIMARY KEY,
    ParameterID INTEGER NOT NULL REFERENCES SupportedFeatureParameters(Id),
    DeviceConfigurationId INTEGER NOT NULL REFERENCES DeviceSpecificConfigurations(Id),
    Value TEXT);

CREATE TABLE DeviceConfigurationLevelLinks (
    Id INTEGER PRIMARY KEY,
    DeviceParameterLevelId INTEGER NOT NULL REFERENCES DeviceFeatureLevelLinks(Id),
    DeviceConfigurationId INTEGER NOT NULL REFERENCES DeviceSpecificConfigurations(Id),
    LevelId INTEGER);

-- Visibility of each feature link in the Engineering and Expert profiles.
CREATE TABLE SupportedFeatureLevelVisibility (
    LevelId INTEGER PRIMARY KEY REFERENCES SupportedFeatureLinks(Id),
    DeviceParameterLink INTEGER REFERENCES DeviceFeatureLevelLinks(Id),
    IsEngineering INTEGER NOT NULL REFERENCES LevelVisibility(Id),
    IsExpert INTEGER NOT NULL REFERENCES LevelVisibility(Id));

-- Memory banks (MemoryBanksDatabaseHandler) -----------------------------------------------------

-- A memory bank number with the version of its layout.
CREATE TABLE MemoryBanks (
    Id INTEGER PRIMARY KEY,
    MemoryBank INTEGER NOT NULL,
    MajorVersion INTEGER NOT NULL,
    MinorVersion INTEGER NOT NULL,
    UNIQUE (MemoryBank, MajorVersion, MinorVersion));

-- Where each named parameter sits in that layout.
CREATE TABLE MemoryBankParameters (
    MemoryBankId INTEGER NOT NULL REFERENCES MemoryBanks(Id),
    Name TEXT NOT NULL,
    Offset INTEGER NOT NULL,
    BytesToRead INTEGER NOT NULL,
    PRIMARY KEY (MemoryBankId, Name));

-- Rows ----------------------------------------------------------------------------------------

INSERT INTO SupportedDriverProtocols VALUES
    (1, '', 'DALI', 'DALI control gear'),
    (2, '', 'NFC', 'NFC programmable driver');

INSERT INTO DeviceProfileVisibility VALUES (0, 'Public'), (1, 'Internal'), (2, 'Education');

INSERT INTO DeviceSpecificConfigurations VALUES
    (1, 1, CAST('<Diagnostics Device="LED40 DALI" />' AS BLOB)),
    (2, 2, CAST('<Diagnostics Device="LED75 NFC" />' AS BLOB));

INSERT INTO Device VALUES
    (1, 'LED40 DALI', 'LED driver 40 W, DALI-2', 1, 1),
    (2, 'LED75 NFC', 'LED driver 75 W, NFC programmable', 2, 2);

INSERT INTO DeviceVersions VALUES
    (1, 2, 'First release', 929000000401, CAST('<MemoryMap BigEndian="true"><DataContainer DC="0" DCName="MB0"><Item Identifier="LastAccessibleAddress" Addr="0x00" Size="1" Count="1"/><Item Identifier="LastAccessibleMemoryBank" Addr="0x02" Size="1" Count="1"/><Item Identifier="Gtin" Addr="0x03" Size="6" Count="1"/><Item Identifier="FirmwareVersion" Addr="0x09" Size="1" Count="2"/><Item Identifier="IdentificationNumber" Addr="0x0B" Size="8" Count="1"/><Item Identifier="HardwareVersion" Addr="0x13" Size="1" Count="2"/></DataContainer></MemoryMap>' AS BLOB), 0, 'LED40_DALI_2', 1001, '2021-03-15'),
    (1, 3, 'Internal test release', 929000000401, CAST('<MemoryMap BigEndian="true"><DataContainer DC="0" DCName="MB0"><Item Identifier="LastAccessibleAddress" Addr="0x00" Size="1" Count="1"/><Item Identifier="LastAccessibleMemoryBank" Addr="0x02" Size="1" Count="1"/><Item Identifier="Gtin" Addr="0x03" Size="6" Count="1"/><Item Identifier="FirmwareVersion" Addr="0x09" Size="1" Count="2"/><Item Identifier="IdentificationNumber" Addr="0x0B" Size="8" Count="1"/><Item Identifier="HardwareVersion" Addr="0x13" Size="1" Count="2"/></DataContainer></MemoryMap>' AS BLOB), 1, 'LED40_DALI_3', 1002, '2022-06-01'),
    (2, 1, 'Education release', 929000000751, CAST('<MemoryMap BigEndian="true"><DataContainer DC="0" DCName="MB0"><Item Identifier="LastAccessibleAddress" Addr="0x00" Size="1" Count="1"/><Item Identifier="LastAccessibleMemoryBank" Addr="0x02" Size="1" Count="1"/><Item Identifier="Gtin" Addr="0x03" Size="6" Count="1"/><Item Identifier="FirmwareVersion" Addr="0x09" Size="1" Count="2"/><Item Identifier="IdentificationNumber" Addr="0x0B" Size="8" Count="1"/><Item Identifier="HardwareVersion" Addr="0x13" Size="1" Count="2"/></DataContainer></MemoryMap>' AS BLOB), 2, 'LED75_NFC_1', 2001, '2021-09-30');

INSERT INTO SupportedDriverParameterValues VALUES (1, '10'), (2, '2'), (3, '5');

INSERT INTO SupportedDriverConfigurations VALUES
    (1, 1, 'MinDimLevel', 1),
    (2, 1, 'DaliMajorVersion', 2),
    (3, 2, 'MinDimLevel', 3);

INSERT INTO AccessLevelAvailability VALUES (1, 'Optional'), (2, 'Mandatory');

INSERT INTO AccessLevels VALUES
    (1, 1, 1, '79:101:109:48:48:48:49'),
    (2, 1, 2, '83:118:99:48:48:48:50'),
    (1, 2, 1, '79:101:109:48:48:55:53');

INSERT INTO SupportedFeatureTypes VALUES (1, 4, 'General'), (2, 1, 'Beta1');

INSERT INTO SupportedFeatures VALUES
    (1, 'AdditionalLightOutput', 1),
    (2, 'MinDimLevel', 1),
    (3, 'DevInfo', 2),
    (4, 'SupportsTraceability', NULL),
    (5, 'SupportsReadProtection', NULL),
    (6, 'SupportsFirmwareUpdate', NULL),
    (10, 'Min', NULL),
    (11, 'Max', NULL),
    (12, 'DefaultValue', NULL),
    (13, 'Enabled', NULL),
    (14, 'Level', NULL),
    (15, 'AccessLevel', NULL);

-- LED40 DALI: light output, min dim level, device info, traceability, firmware update.
-- LED75 NFC: min dim level, device info, read-out protection.
INSERT INTO SupportedDeviceFeatures VALUES (1, 1), (1, 2), (1, 3), (1, 4), (1, 6), (2, 2), (2, 3), (2, 5);

INSERT INTO SupportedFeatureParameterValues VALUES
    (1, '150'), (2, '700'), (3, '350'), (4, 'True'), (5, '10'), (6, '2');

-- The read-out protection's level has no read value.
INSERT INTO SupportedFeatureParameters VALUES
    (1, 1, 10, 1),
    (2, 1, 11, 2),
    (3, 1, 12, 3),
    (4, 2, 14, 5),
    (5, 3, 13, 4),
    (6, 4, 13, 4),
    (7, 5, 13, 4),
    (8, 6, 15, 6),
    (9, 5, 14, NULL);

INSERT INTO SupportedFeatureParameterTypes VALUES (1, 1, 'Version 1'), (2, 2, 'Version 2');

-- Light output version 2, min dim level and device info version 1, none with an id extension.
INSERT INTO SupportedFeatureLinks VALUES (1, 1, NULL, NULL, 2), (2, 2, NULL, NULL, 1), (3, 3, NULL, NULL, 1);

INSERT INTO LevelVisibility VALUES (0, 0), (1, 1);

-- LED40 DALI: the firmware update needs level 2 (password FwUpd02 in ASCII). LED75 NFC: the min
-- dim level needs level 1 (password Oem0075).
INSERT INTO DeviceFeatureLevelLinks VALUES (1, 8, 1, '70:119:85:112:100:48:50'), (2, 4, 2, '79:101:109:48:48:55:53');

INSERT INTO DeviceConfigurationLevelLinks VALUES (1, 1, 1, 2), (2, 2, 2, 1);

-- Device info is shown in Engineering only.
INSERT INTO SupportedFeatureLevelVisibility VALUES
    (1, NULL, 1, 1),
    (2, 2, 1, 1),
    (3, NULL, 1, 0);

-- LED25 DALI (no package, so no supported-driver list shows it): the device layer's example of a
-- DALI gear found in the database, with its memory map, device parameters and one access level,
-- and no features.
INSERT INTO DeviceSpecificConfigurations VALUES (3, 3, CAST('<Diagnostics Device="LED25 DALI" />' AS BLOB));
INSERT INTO Device VALUES (3, 'LED25 DALI', 'LED driver 25 W, DALI', 1, 3);
INSERT INTO DeviceVersions VALUES
    (3, 1, 'Sample', 929000000251, CAST('<MemoryMap BigEndian="true"><DataContainer DC="0" DCName="MB0"><Item Identifier="Gtin" Addr="0x03" Size="6" Count="1" /></DataContainer><DataContainer DC="1" DCName="MB1"><Item Identifier="OperatingHours" Addr="0x03" Size="2" Count="2" /></DataContainer></MemoryMap>' AS BLOB), 0, NULL, NULL, NULL);
INSERT INTO SupportedDriverParameterValues VALUES (4, '1');
INSERT INTO SupportedDriverConfigurations VALUES
    (4, 3, 'MinDimLevel', 3),
    (5, 3, 'DaliMajorVersion', 2),
    (6, 3, 'DaliMinorVersion', 4);
INSERT INTO AccessLevels VALUES (1, 3, 1, '79:101:109:48:48:50:53');

-- DALI product identification bank 12800 (layout 1.69, the fallback), DALI configuration
-- tooling bank 52993 (layout 1.0) and NFC product identification bank 25655 (layout 1.56, the
-- fallback).
INSERT INTO MemoryBanks VALUES (1, 12800, 1, 69), (2, 52993, 1, 0), (3, 25655, 1, 56);

INSERT INTO MemoryBankParameters VALUES
    (1, 'ProductIdentifiation_Family_Type', 4, 1),
    (1, 'ProductIdentifiation_SubFamily_Type', 5, 1),
    (1, 'ProductIdentifiation_Device_Type', 6, 2),
    (1, 'ProductIdentifiation_Identifier', 8, 16),
    (2, 'ProductIdentifiation_Provided_SubMemembanks', 4, 1),
    (3, 'NfcNameMemoryLocation', 4, 16),
    (3, 'DeviceTypeMemoryLocation', 20, 2),
    (3, 'ImageSwVersionMammMemLocation', 22, 2),
    (3, 'ImageSwVersionMammCompatibilityMemLocation', 24, 2),
    (3, 'ManufacturerCode', 26, 6),
    (3, 'FirmwareMajorVersion', 32, 1),
    (3, 'DeviceProperties', 33, 2);
