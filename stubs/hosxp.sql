-- Stand-in for the hospital information system's (HOSxP) MySQL database: only the tables and columns that c_hos and c_patient_all read, with a few sample rows.
SET NAMES utf8mb4;

CREATE TABLE hospcode (
    hospcode VARCHAR(5) PRIMARY KEY,
    name VARCHAR(200)
);

CREATE TABLE pttype (
    pttype VARCHAR(2) PRIMARY KEY,
    name VARCHAR(100)
);

CREATE TABLE thaiaddress (
    addressid VARCHAR(6) PRIMARY KEY,
    full_name VARCHAR(200)
);

CREATE TABLE patient (
    hn VARCHAR(9) PRIMARY KEY,
    pname VARCHAR(25),
    fname VARCHAR(100),
    lname VARCHAR(100),
    birthday DATE,
    cid VARCHAR(13),
    hometel VARCHAR(50),
    informtel VARCHAR(50),
    mobile_phone_number VARCHAR(50),
    addrpart VARCHAR(50),
    moopart VARCHAR(3),
    addr_soi VARCHAR(100),
    chwpart VARCHAR(2),
    amppart VARCHAR(2),
    tmbpart VARCHAR(2),
    drugallergy VARCHAR(150),
    pttype VARCHAR(2)
);

CREATE TABLE person (
    patient_hn VARCHAR(15) PRIMARY KEY,
    pname VARCHAR(25),
    fname VARCHAR(100),
    lname VARCHAR(100),
    birthdate DATE,
    cid VARCHAR(13)
);

CREATE TABLE drugitems (
    icode VARCHAR(7) PRIMARY KEY,
    name VARCHAR(100),
    strength VARCHAR(100),
    units VARCHAR(50)
);

CREATE TABLE drugusage (
    drugusage VARCHAR(7) PRIMARY KEY,
    shortlist VARCHAR(100),
    name1 VARCHAR(100),
    name2 VARCHAR(100),
    name3 VARCHAR(100),
    common_name VARCHAR(100),
    opi_time_code VARCHAR(20),
    opi_dose VARCHAR(20)
);

CREATE TABLE sp_use (
    sp_use VARCHAR(7) PRIMARY KEY,
    name1 VARCHAR(100),
    name2 VARCHAR(100),
    name3 VARCHAR(100)
);

CREATE TABLE opitemrece (
    hos_guid VARCHAR(38) PRIMARY KEY,
    icode VARCHAR(7),
    qty INT,
    drugusage VARCHAR(7),
    sp_use VARCHAR(7) NOT NULL DEFAULT ''
);

CREATE TABLE opi_dispense (
    hos_guid VARCHAR(38) PRIMARY KEY,
    usage_lock CHAR(1),
    usage_line1 VARCHAR(100),
    usage_line2 VARCHAR(100),
    usage_line3 VARCHAR(100),
    shortlist VARCHAR(100),
    dose VARCHAR(20),
    time_code VARCHAR(20)
);

INSERT INTO hospcode VALUES ('10669', 'Rxlink General Hospital'), ('10670', 'St. Mary''s Hospital');

INSERT INTO pttype VALUES ('10', 'Civil servant');

INSERT INTO thaiaddress VALUES ('100101', 'Phra Borom Maha Ratchawang, Phra Nakhon, Bangkok');

INSERT INTO patient VALUES
    ('000001234', 'Mr.', 'Somchai', 'Jaidee', '1980-02-03', '1100100100011', '021234567', '', '0812345678', '12/3', '4', '', '10', '01', '01', 'Penicillin', '10'),
    ('00-005678', 'Mrs.', 'Suda', 'Rakthai', '1975-11-20', '3100100100022', '', '', '', '7', '2', '', '10', '01', '01', '', '10');

INSERT INTO person VALUES ('0000-09999', 'Miss', 'Mali', 'Suksan', '2001-06-15', '5100100100033');

INSERT INTO drugitems VALUES ('1000001', 'Paracetamol', '500 mg', 'tab'), ('1000002', 'Amoxicillin', '500 mg', 'cap');

INSERT INTO drugusage VALUES
    ('DU1', '1x3 pc', 'Take 1 tablet', '3 times a day', 'after meals', 'paracetamol', 'PC3', '1'),
    ('DU2', '1x2 pc', 'Take 1 capsule', 'twice a day', 'after meals', 'amoxicillin', 'PC2', '1');

INSERT INTO sp_use VALUES ('SP1', 'Take 2 tablets', 'when in pain', 'at most 4 times a day');

INSERT INTO opitemrece VALUES ('guid-sp', '1000001', 20, 'DU1', 'SP1'), ('guid-lock', '1000002', 14, 'DU2', '');

INSERT INTO opi_dispense VALUES ('guid-lock', 'Y', 'Take 2 capsules', 'in the morning', 'for 7 days', 'own', '2', 'M');
