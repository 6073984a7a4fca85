-- gmis: the school's graduate management system, another database on the same server, as far as the
-- admission pages read it (gmis.dbo.<table>): the supervisors (bmxxprint2, the registration form's print), the
-- graduate school's name for that form, the student-number rules and length (xls_xhbh) and the student roll
-- (StudentTransferPage). Its own screens are not part of this project; no rows. SQL Server (T-SQL).
CREATE TABLE xk_dsxx (
	dsbh nvarchar(100) NULL,
	dsxm nvarchar(100) NULL
);
GO

CREATE TABLE zs_bszsbmsz1 (
	dwmc nvarchar(100) NULL
);
GO

CREATE TABLE dm_xhbpdmb (
	xslbm nvarchar(100) NULL,
	xhbm nvarchar(100) NULL
);
GO

CREATE TABLE syspara (
	xhlen nvarchar(100) NULL
);
GO

CREATE TABLE xj (
	xh nvarchar(100) NULL
);
GO
