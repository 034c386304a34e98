-- The database of the Employee module (SQLite). Created when the database file is missing.
CREATE TABLE Departments (
    DepartmentId INTEGER PRIMARY KEY,
    DepartmentName TEXT NOT NULL UNIQUE COLLATE NOCASE
);

CREATE TABLE Designations (
    DesignationId INTEGER PRIMARY KEY AUTOINCREMENT,
    Designation TEXT NOT NULL UNIQUE COLLATE NOCASE,
    DesignationType TEXT NOT NULL,          -- A administrative, T teaching, H span to staff list, E head of department, P heads of professional development
    Hierarchy INTEGER,                      -- 1 is the top; a larger number ranks lower
    spancontrol TEXT NOT NULL DEFAULT 'N'
);

CREATE TABLE Employees (
    EmployeeId INTEGER PRIMARY KEY,
    EmployeeCode TEXT NOT NULL UNIQUE COLLATE NOCASE,
    EmployeeName TEXT NOT NULL,
    DepartmentId INTEGER NOT NULL REFERENCES Departments(DepartmentId),
    DesignationId INTEGER NOT NULL REFERENCES Designations(DesignationId),
    EmpType TEXT NOT NULL DEFAULT 'T',      -- T teaching, N non-teaching
    LevelId INTEGER NOT NULL DEFAULT 2,     -- 1 administrator, any other value staff
    RelaxDays INTEGER NOT NULL DEFAULT 0,   -- the employee's number of leave days
    DeviceId TEXT,                          -- the employee's user id on the attendance device
    DOB TEXT, DOJ TEXT,                     -- yyyy-MM-dd
    FatherName TEXT, PAN TEXT, AccountNo TEXT,
    Gender TEXT, ShortName TEXT, CorrespondenceAddress TEXT, MartialStatus TEXT, DOM TEXT,
    LandLinePhone TEXT, CellPhone TEXT, BankName TEXT, IFSCCode TEXT, RTGSNO TEXT, PFNo TEXT,
    Adharcardno TEXT, EMailID TEXT, sscboard TEXT, sscyop TEXT, sscpercent REAL,
    interboard TEXT, interyop TEXT, interpercent REAL
);

CREATE TABLE LeaveTypes (
    LId INTEGER PRIMARY KEY AUTOINCREMENT,
    LName TEXT NOT NULL UNIQUE COLLATE NOCASE,
    LSName TEXT NOT NULL,
    LType TEXT NOT NULL,                    -- P paid, U unpaid
    IncludePH TEXT NOT NULL DEFAULT 'N',    -- Y: Sundays and holidays inside a leave count as leave
    HODLimit INTEGER NOT NULL DEFAULT 0,
    CheckEligibility TEXT NOT NULL DEFAULT 'N',
    UploadDocs TEXT NOT NULL DEFAULT 'N'
);

INSERT INTO Departments (DepartmentId, DepartmentName) VALUES
    (1, 'Administration'), (2, 'Computer Science'), (3, 'Mathematics');

INSERT INTO Designations (DesignationId, Designation, DesignationType, Hierarchy, spancontrol) VALUES
    (1, 'Principal', 'A', 1, 'Y'),
    (2, 'Professor', 'T', 2, 'Y'),
    (3, 'Assistant Professor', 'T', 3, 'N'),
    (4, 'Clerk', 'A', 4, 'N');

INSERT INTO Employees (EmployeeId, EmployeeCode, EmployeeName, DepartmentId, DesignationId, EmpType, LevelId, RelaxDays, DeviceId, DOB, DOJ, FatherName, PAN, AccountNo) VALUES
    (1, 'E001', 'Anita Rao', 1, 1, 'N', 1, 12, '101', '1970-04-12', '2001-06-01', 'Mohan Rao', 'ABCPR1234A', '30011001'),
    (2, 'E002', 'Bala Krishnan', 2, 2, 'T', 2, 10, '102', '1975-09-30', '2005-07-15', 'Krishnan Iyer', 'BCDPK2345B', '30011002'),
    (3, 'E003', 'Chitra Menon', 2, 3, 'T', 2, 8, '103', '1985-01-20', '2012-08-01', 'Raghu Menon', 'CDEPM3456C', '30011003'),
    (4, 'E004', 'Dev Patel', 3, 3, 'T', 2, 0, '104', '1988-11-05', '2015-06-10', 'Hari Patel', 'DEFPP4567D', '30011004'),
    (5, 'E005', 'Esther Paul', 1, 4, 'N', 2, 6, '105', '1990-03-17', '2018-01-02', 'John Paul', 'EFGPP5678E', '30011005');

INSERT INTO LeaveTypes (LId, LName, LSName, LType, IncludePH, HODLimit, CheckEligibility, UploadDocs) VALUES
    (1000, 'Compensation Leave', 'CPL', 'P', 'N', 0, 'N', 'N');

CREATE TABLE Holidays (
    HolidayId INTEGER PRIMARY KEY,
    HolidayName TEXT NOT NULL,
    HolidayDate TEXT NOT NULL,              -- yyyy-MM-dd, first day
    ToDate TEXT NOT NULL                    -- yyyy-MM-dd, last day
);

INSERT INTO Holidays (HolidayName, HolidayDate, ToDate) VALUES
    ('Republic Day', '2026-01-26', '2026-01-26'), ('Independence Day', '2026-08-15', '2026-08-15'),
    ('Gandhi Jayanti', '2026-10-02', '2026-10-02'), ('Christmas', '2026-12-25', '2026-12-25'),
    ('Republic Day', '2027-01-26', '2027-01-26'), ('Independence Day', '2027-08-15', '2027-08-15'),
    ('Gandhi Jayanti', '2027-10-02', '2027-10-02'), ('Christmas', '2027-12-25', '2027-12-25');

CREATE TABLE StaffLeaves (
    Slno INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeId INTEGER NOT NULL REFERENCES Employees(EmployeeId),
    LeaveId INTEGER REFERENCES LeaveTypes(LId), -- empty for a leave applied on StaffLeavesNew
    FromDate TEXT NOT NULL,                 -- yyyy-MM-dd
    ToDate TEXT NOT NULL,
    NoOfDays REAL NOT NULL,
    HalfDayOn TEXT NOT NULL DEFAULT '',     -- '', F first day, L last day
    Status TEXT NOT NULL DEFAULT 'A',
    ApprovedBy TEXT,
    Remarks TEXT,
    Document TEXT
);

CREATE TABLE CompensationLeaves (
    EmployeeId INTEGER NOT NULL REFERENCES Employees(EmployeeId),
    WorkedDate TEXT NOT NULL,               -- yyyy-MM-dd: a day worked that earns a day of leave type 1000
    UsedBy INTEGER REFERENCES StaffLeaves(Slno) ON DELETE SET NULL,
    PRIMARY KEY (EmployeeId, WorkedDate)
);

CREATE TABLE SalaryHeads (
    HeadId INTEGER PRIMARY KEY,
    HeadName TEXT NOT NULL UNIQUE,
    Type TEXT NOT NULL,                     -- A an amount, P a percent of the BASIC head
    HeadType TEXT NOT NULL                  -- E earning, D deduction
);

INSERT INTO SalaryHeads (HeadId, HeadName, Type, HeadType) VALUES
    (1, 'BASIC', 'A', 'E'), (2, 'DA', 'P', 'E'), (3, 'HRA', 'P', 'E'), (4, 'CONVEYANCE', 'A', 'E'),
    (5, 'PF', 'P', 'D'), (6, 'PROFESSIONAL TAX', 'A', 'D');

CREATE TABLE EmployeeSalaryHeads (
    EmployeeId INTEGER NOT NULL REFERENCES Employees(EmployeeId),
    SalaryHeadId INTEGER NOT NULL REFERENCES SalaryHeads(HeadId),
    Amount REAL NOT NULL DEFAULT 0,
    Percent REAL NOT NULL DEFAULT 0,
    PRIMARY KEY (EmployeeId, SalaryHeadId)
);

CREATE TABLE Payslips (
    PayslipId INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeId INTEGER NOT NULL REFERENCES Employees(EmployeeId),
    PayslipYear INTEGER NOT NULL,
    PayslipMonth INTEGER NOT NULL,
    UNIQUE (EmployeeId, PayslipYear, PayslipMonth)
);

CREATE TABLE PayslipHeads (
    PayslipId INTEGER NOT NULL REFERENCES Payslips(PayslipId) ON DELETE CASCADE,
    HeadId INTEGER NOT NULL,
    HeadName TEXT NOT NULL,
    HeadType TEXT NOT NULL,                 -- E earning, D deduction
    Amount REAL NOT NULL
);

-- The attendance device's punches (the device is not part of this code): UserId is Employees.DeviceId.
CREATE TABLE AttendanceRecords (
    UserId TEXT NOT NULL,
    CheckDate TEXT NOT NULL,                -- yyyy-MM-dd
    CheckTime TEXT NOT NULL                 -- HH:mm
);

CREATE TABLE Certificates (
    CId INTEGER PRIMARY KEY,
    CName TEXT NOT NULL,
    CType TEXT NOT NULL DEFAULT 'E',        -- E an employee's certificate
    IsActive INTEGER NOT NULL DEFAULT 1
);

INSERT INTO Certificates (CId, CName) VALUES
    (1, 'SSC Certificate'), (2, 'Intermediate Certificate'), (3, 'Degree Certificate'),
    (4, 'PG Certificate'), (5, 'Experience Certificate'), (6, 'Relieving Letter');

CREATE TABLE EmployeeCertificates (
    EmployeeId INTEGER NOT NULL REFERENCES Employees(EmployeeId),
    CId INTEGER NOT NULL REFERENCES Certificates(CId),
    DOS TEXT NOT NULL,                      -- date of submission, yyyy-MM-dd
    OriginalZerox TEXT NOT NULL,            -- O original, Z copy
    PRIMARY KEY (EmployeeId, CId)
);

CREATE TABLE Assignments (
    AID INTEGER PRIMARY KEY AUTOINCREMENT,
    ADate TEXT NOT NULL,                    -- yyyy-MM-dd
    Assignment TEXT NOT NULL,
    AssignedBy INTEGER NOT NULL REFERENCES Employees(EmployeeId)
);

CREATE TABLE AssignmentStaff (
    AID INTEGER NOT NULL REFERENCES Assignments(AID) ON DELETE CASCADE,
    EmployeeCode TEXT NOT NULL,
    AStatus TEXT NOT NULL DEFAULT 'o',      -- o open, c closed
    PRIMARY KEY (AID, EmployeeCode)
);

-- Files of an assignment, in ~/Employee/Assignments/ (name_AID_n).
CREATE TABLE AssignmentAttachments (
    AID INTEGER NOT NULL REFERENCES Assignments(AID) ON DELETE CASCADE,
    Attachment TEXT NOT NULL
);

-- Files of a staff member's response to an assignment, in ~/Employee/Responses/ (name_...).
CREATE TABLE ResponseAttachments (
    ResponseId INTEGER NOT NULL,
    Attachment TEXT NOT NULL
);

UPDATE Employees SET Gender = 'M', ShortName = 'BK', CorrespondenceAddress = '12 College Road, Chennai', MartialStatus = 'Y',
    DOM = '2003-02-14', LandLinePhone = '044-2345678', CellPhone = '9840012345', BankName = 'State Bank', IFSCCode = 'SBIN0001234',
    RTGSNO = 'RT1002', PFNo = 'PF1002', Adharcardno = '1234 5678 9012', EMailID = 'bala@example.edu', sscboard = 'State Board',
    sscyop = '1991', sscpercent = 82.5, interboard = 'State Board', interyop = '1993', interpercent = 78
WHERE EmployeeId = 2;

-- An employee's qualifications: D the degree, P post-graduation, O other.
CREATE TABLE EmployeeQualifications (
    EmployeeId INTEGER NOT NULL REFERENCES Employees(EmployeeId),
    Level TEXT NOT NULL,
    SlNo INTEGER NOT NULL,
    Qualification TEXT NOT NULL, Specialisation TEXT, YOP TEXT, Percentage REAL, Grade TEXT
);

CREATE TABLE EmployeeExperience (
    EmployeeId INTEGER NOT NULL REFERENCES Employees(EmployeeId),
    serialno INTEGER NOT NULL,
    remarks TEXT, designation TEXT, periodfrom TEXT, periodto TEXT,
    teachingexperience TEXT, researchexperience TEXT,   -- years.months as written: 3.08 is 3 years 8 months, 2.10 is 2 years 10 months
    salary TEXT, payscale TEXT
);

CREATE TABLE EmployeeService (
    EmployeeId INTEGER PRIMARY KEY REFERENCES Employees(EmployeeId),
    Religion TEXT, Category TEXT, Appointment TEXT, AppointmentType TEXT, FacultyType TEXT, Payscale TEXT, SalaryMode TEXT
);

CREATE TABLE EmployeeFamily (
    EmployeeId INTEGER NOT NULL REFERENCES Employees(EmployeeId),
    serialno INTEGER NOT NULL,
    membername TEXT, relationname TEXT, age INTEGER, aadhar TEXT, dob TEXT, insurancename TEXT, insuranceno TEXT
);

CREATE TABLE FacultyPerformance (
    EmployeeId INTEGER NOT NULL REFERENCES Employees(EmployeeId),
    AcademicYear TEXT NOT NULL, Subject TEXT NOT NULL, PassPercentage REAL, FeedbackScore REAL
);

-- Books the library has issued (the library is another module).
CREATE TABLE LibraryIssues (
    EmployeeCode TEXT NOT NULL,
    accno TEXT NOT NULL, title TEXT, authorname TEXT, issuedate TEXT, duedate TEXT
);

INSERT INTO EmployeeQualifications VALUES
    (2, 'D', 1, 'B.E.', 'Computer Science', '1997', 74.5, 'First'),
    (2, 'P', 1, 'M.E.', 'Software Engineering', '1999', 81, 'Distinction'),
    (2, 'O', 1, 'Ph.D.', 'Data Mining', '2008', NULL, 'Awarded');
INSERT INTO EmployeeExperience VALUES
    (2, 1, 'City Engineering College', 'Lecturer', '1999-07-01', '2003-03-31', '3.08', '1.05', '12000', '8000-13500'),
    (2, 2, 'State Polytechnic', 'Senior Lecturer', '2003-04-01', '2005-06-30', '2.06', '0.09', '18000', '10000-15200');
INSERT INTO EmployeeService VALUES (2, 'Hindu', 'OC', 'Regular', 'Direct', 'Permanent', '37400-67000', 'Bank');
INSERT INTO EmployeeFamily VALUES (2, 1, 'Lakshmi', 'Spouse', 45, '2345 6789 0123', '1980-05-06', 'LIC', 'LIC778899');
INSERT INTO FacultyPerformance VALUES (2, '2025-26', 'Data Structures', 92.5, 4.4);
INSERT INTO LibraryIssues VALUES ('E002', 'ACC1021', 'Introduction to Algorithms', 'Cormen', '2026-11-20', '2026-12-20');
