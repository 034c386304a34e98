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
    RelaxDays INTEGER NOT NULL DEFAULT 0    -- the employee's number of leave days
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

INSERT INTO Employees (EmployeeId, EmployeeCode, EmployeeName, DepartmentId, DesignationId, EmpType, LevelId, RelaxDays) VALUES
    (1, 'E001', 'Anita Rao', 1, 1, 'N', 1, 12),
    (2, 'E002', 'Bala Krishnan', 2, 2, 'T', 2, 10),
    (3, 'E003', 'Chitra Menon', 2, 3, 'T', 2, 8),
    (4, 'E004', 'Dev Patel', 3, 3, 'T', 2, 0),
    (5, 'E005', 'Esther Paul', 1, 4, 'N', 2, 6);

INSERT INTO LeaveTypes (LId, LName, LSName, LType, IncludePH, HODLimit, CheckEligibility, UploadDocs) VALUES
    (1000, 'Compensation Leave', 'CPL', 'P', 'N', 0, 'N', 'N');
