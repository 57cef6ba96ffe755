-- The user table and procedures of MELVALIN.Users (006), run batch by batch by Ctrl/inner/Setup.
-- DBEngine opens a new connection for every batch, so each one names the database $dataBase$ itself.
CREATE TABLE [$dataBase$].[dbo].[tblUsers](
	[pkId] [varchar](36) NOT NULL CONSTRAINT [DF_tblUsers_pkId] DEFAULT (newid()),
	[UserLevel] [int] NULL CONSTRAINT [DF_tblUsers_UserLevel] DEFAULT ((100)),
	[UserName] [varchar](max) NOT NULL,
	[Password] [varchar](50) NOT NULL,
	[FirstName] [varchar](max) NULL,
	[LastName] [varchar](max) NULL,
	[Email] [varchar](max) NULL,
	[ActiveToDate] [datetime] NULL,
	CONSTRAINT [PK_tblUsers] PRIMARY KEY CLUSTERED ([pkId] ASC)
)
GO
EXEC [$dataBase$].sys.sp_executesql N'CREATE PROCEDURE spORtblUsersCreate
@UserLevel int, @UserName varchar(max), @Password varchar(50), @FirstName varchar(max), @LastName varchar(max), @Email varchar(max), @ActiveToDate datetime
as
declare @newID varchar(36)
set @newID = NewID()
insert into tblUsers (pkId, UserLevel, UserName, Password, FirstName, LastName, Email, ActiveToDate)
values (@newID, @UserLevel, @UserName, @Password, @FirstName, @LastName, @Email, @ActiveToDate)
select @newID'
GO
EXEC [$dataBase$].sys.sp_executesql N'CREATE PROCEDURE spORtblUsersRetrieve
@pkId varchar(36)
as
select * from tblUsers where pkId = @pkId'
GO
EXEC [$dataBase$].sys.sp_executesql N'CREATE PROCEDURE spORtblUsersUpdate
@pkId varchar(36), @UserLevel int, @UserName varchar(max), @Password varchar(50), @FirstName varchar(max), @LastName varchar(max), @Email varchar(max), @ActiveToDate datetime
as
update tblUsers set UserLevel = @UserLevel, UserName = @UserName, Password = @Password, FirstName = @FirstName,
LastName = @LastName, Email = @Email, ActiveToDate = @ActiveToDate
where pkId = @pkId'
GO
EXEC [$dataBase$].sys.sp_executesql N'CREATE PROCEDURE spORtblUsersDelete
@pkId varchar(36)
as
delete from tblUsers where pkId = @pkId'
GO
EXEC [$dataBase$].sys.sp_executesql N'CREATE PROCEDURE spORTblusersLogin
@UserName varchar(max), @Password varchar(50)
as
select * from tblUsers where UserName = @UserName and Password = @Password'
GO
EXEC [$dataBase$].sys.sp_executesql N'CREATE PROCEDURE spORTblusersUserExsists
@UserName varchar(max), @pkId varchar(36)
as
select case when exists (select 1 from tblUsers where UserName = @UserName and pkId <> isnull(@pkId, '''')) then 1 else 0 end'
GO
