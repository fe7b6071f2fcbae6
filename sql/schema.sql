-- Tables and stored procedures that the masters call. One database holds them all.
CREATE TABLE dbo.Catagory (CateID INT IDENTITY(1,1) PRIMARY KEY, Description VARCHAR(50));
CREATE TABLE dbo.CRMGroup (CRMGrouID INT IDENTITY(1,1) PRIMARY KEY, Description VARCHAR(50));
CREATE TABLE dbo.Department (DeptID INT IDENTITY(1,1) PRIMARY KEY, DeptName VARCHAR(50), UserId INT);
CREATE TABLE dbo.ContactPerson (ContPersID INT IDENTITY(1,1) PRIMARY KEY, DeptID INT);
CREATE TABLE dbo.EmployeeDesignation (DesiID INT IDENTITY(1,1) PRIMARY KEY, DesiName VARCHAR(25), DesiPriv VARCHAR(15), ModiBy INT);
CREATE TABLE dbo.Goal (GoalID INT IDENTITY(1,1) PRIMARY KEY, Description VARCHAR(50));
GO
CREATE PROCEDURE dbo.spCatagoryGetRow @CateID INT AS
SELECT CateID, Description FROM Catagory WHERE CateID = @CateID;
GO
CREATE PROCEDURE dbo.spCatagorySave @Description VARCHAR(50), @CateID INT AS
INSERT INTO Catagory (Description) SELECT @Description WHERE @CateID = 0;
UPDATE Catagory SET Description = @Description WHERE CateID = @CateID AND @CateID <> 0;
GO
CREATE PROCEDURE dbo.spCatagoryDelete @CateID INT AS
DELETE FROM Catagory WHERE CateID = @CateID;
GO
CREATE PROCEDURE dbo.spCategoryGetKeyRows @SortColumn VARCHAR(50) AS
SELECT CateID, Description FROM Catagory ORDER BY CASE WHEN @SortColumn = 'Description' THEN Description END, CateID;
GO
CREATE PROCEDURE dbo.spCRMGroupGetRow @CRMGrouID INT AS
SELECT CRMGrouID, Description FROM CRMGroup WHERE CRMGrouID = @CRMGrouID;
GO
CREATE PROCEDURE dbo.spCRMGroupSave @Description VARCHAR(50), @CRMGrouID INT AS
INSERT INTO CRMGroup (Description) SELECT @Description WHERE @CRMGrouID = 0;
UPDATE CRMGroup SET Description = @Description WHERE CRMGrouID = @CRMGrouID AND @CRMGrouID <> 0;
GO
CREATE PROCEDURE dbo.spCRMGroupDelete @CRMGrouID INT AS
DELETE FROM CRMGroup WHERE CRMGrouID = @CRMGrouID;
GO
CREATE PROCEDURE dbo.spDepartmentGetRow @DeptID INT AS
SELECT DeptID, DeptName, UserId FROM Department WHERE DeptID = @DeptID;
GO
CREATE PROCEDURE dbo.spDepartmentSave @DeptID INT, @DeptName VARCHAR(50), @UserId INT AS
INSERT INTO Department (DeptName, UserId) SELECT @DeptName, @UserId WHERE @DeptID = 0;
UPDATE Department SET DeptName = @DeptName, UserId = @UserId WHERE DeptID = @DeptID AND @DeptID <> 0;
GO
CREATE PROCEDURE dbo.spDepartmentDelete @DeptID INT AS
DELETE FROM Department WHERE DeptID = @DeptID;
GO
CREATE PROCEDURE dbo.spDepartmentContactGet @DeptID INT AS
SELECT ContPersID FROM ContactPerson WHERE DeptID = @DeptID;
GO
CREATE PROCEDURE dbo.spContactPersonDelete @ContPersID INT AS
DELETE FROM ContactPerson WHERE ContPersID = @ContPersID;
GO
CREATE PROCEDURE dbo.spDepartmentGetKeyRow @SortColumn VARCHAR(50) AS
SELECT DeptID, DeptName FROM Department ORDER BY CASE WHEN @SortColumn = '[DeptName]' THEN DeptName END, DeptID;
GO
CREATE PROCEDURE dbo.spEmployeeDesignationGetRow @DesiID INT AS
SELECT DesiID, DesiName, DesiPriv, ModiBy FROM EmployeeDesignation WHERE DesiID = @DesiID;
GO
CREATE PROCEDURE dbo.spEmployeeDesignationSave @designationName VARCHAR(25), @privilege VARCHAR(15), @ModifiedBy INT, @designationID INT OUTPUT AS
INSERT INTO EmployeeDesignation (DesiName, DesiPriv, ModiBy) SELECT @designationName, @privilege, @ModifiedBy WHERE @designationID = 0;
UPDATE EmployeeDesignation SET DesiName = @designationName, DesiPriv = @privilege, ModiBy = @ModifiedBy WHERE DesiID = @designationID AND @designationID <> 0;
SET @designationID = CASE WHEN @designationID = 0 THEN SCOPE_IDENTITY() ELSE @designationID END;
GO
CREATE PROCEDURE dbo.spEmployeeDesignationDelete @DesiID INT AS
DELETE FROM EmployeeDesignation WHERE DesiID = @DesiID;
GO
CREATE PROCEDURE dbo.spEmployeeDesignationGetKeyRows @SortColumn VARCHAR(50) AS
SELECT DesiID, DesiName FROM EmployeeDesignation ORDER BY CASE WHEN @SortColumn = 'DesiName' THEN DesiName END, DesiID;
GO
CREATE PROCEDURE dbo.spGoalGetRow @GoalID INT AS
SELECT GoalID, Description FROM Goal WHERE GoalID = @GoalID;
GO
CREATE PROCEDURE dbo.spGoalSave @Description VARCHAR(50), @goalID INT, @message VARCHAR(500) OUTPUT AS
SET @message = CASE WHEN EXISTS (SELECT 1 FROM Goal WHERE Description = @Description AND GoalID <> @goalID) THEN 'Goal already exists.' ELSE '' END;
INSERT INTO Goal (Description) SELECT @Description WHERE @goalID = 0 AND @message = '';
UPDATE Goal SET Description = @Description WHERE GoalID = @goalID AND @goalID <> 0 AND @message = '';
GO
CREATE PROCEDURE dbo.spGoalDelete @goalID INT, @message VARCHAR(500) OUTPUT AS
SET @message = CASE WHEN EXISTS (SELECT 1 FROM Goal WHERE GoalID = @goalID) THEN '' ELSE 'Goal does not exist.' END;
DELETE FROM Goal WHERE GoalID = @goalID;
GO
CREATE PROCEDURE dbo.spGoalGetKeyRows @SortColumn VARCHAR(50) AS
SELECT GoalID, Description FROM Goal ORDER BY CASE WHEN @SortColumn = 'Description' THEN Description END, GoalID;
