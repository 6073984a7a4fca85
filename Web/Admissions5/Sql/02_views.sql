-- Admissions5: the views the pages read. SQL Server (T-SQL).

-- The masters' initial-exam subjects of each year: the unified subjects (zs_ss_tkkm, kmlb '1') and
-- the school's own subjects (zs_ss_kskm, kmlb '2', whose scores the score screens enter).
CREATE VIEW v_ss_kskm AS
	SELECT nd, kskmdm, kskmmc, CAST(NULL AS nvarchar(100)) AS dydm, mfz, CAST('1' AS nvarchar(10)) AS kmlb FROM zs_ss_tkkm
	UNION ALL
	SELECT nd, kskmdm, kskmmc, dydm, mfz, CAST('2' AS nvarchar(10)) AS kmlb FROM zs_ss_kskm;
GO

-- A masters' applicant's initial scores (zs_ss_cscj) by the subjects of the registration (zs_sbm):
-- politics, foreign language, the two subject papers, and the total (an absence, -1 or -2, counts 0).
-- No year column: the pages join it to zs_sbm by the examinee number and name zs_sbm's nd unqualified.
CREATE VIEW v_zs_ss_cjk AS
	SELECT s.ksbh,
		(SELECT SUM(c.cj) FROM zs_ss_cscj c WHERE c.nd = s.nd AND c.ksbh = s.ksbh AND c.kskmdm = s.zzllm) AS zzllcj,
		(SELECT SUM(c.cj) FROM zs_ss_cscj c WHERE c.nd = s.nd AND c.ksbh = s.ksbh AND c.kskmdm = s.wgym) AS wgycj,
		(SELECT SUM(c.cj) FROM zs_ss_cscj c WHERE c.nd = s.nd AND c.ksbh = s.ksbh AND c.kskmdm = s.ywk1m) AS ywk1cj,
		(SELECT SUM(c.cj) FROM zs_ss_cscj c WHERE c.nd = s.nd AND c.ksbh = s.ksbh AND c.kskmdm = s.ywk2m) AS ywk2cj,
		(SELECT SUM(CASE WHEN c.cj < 0 THEN 0 ELSE c.cj END) FROM zs_ss_cscj c WHERE c.nd = s.nd AND c.ksbh = s.ksbh) AS zf
	FROM zs_sbm s
	WHERE EXISTS (SELECT 1 FROM zs_ss_cscj c WHERE c.nd = s.nd AND c.ksbh = s.ksbh);
GO

-- A doctoral applicant's initial scores (zs_bs_cscj) by the subjects of the registration (zs_bbk):
-- foreign language, the two subject papers, any other paper, and the total (an absence counts 0).
CREATE VIEW v_zs_bs_cjk AS
	SELECT b.ksbh,
		(SELECT SUM(c.cj) FROM zs_bs_cscj c WHERE c.ksbh = b.ksbh AND c.kskmdm = b.wgym) AS wgycj,
		(SELECT SUM(c.cj) FROM zs_bs_cscj c WHERE c.ksbh = b.ksbh AND c.kskmdm = b.ywk1m) AS ywk1cj,
		(SELECT SUM(c.cj) FROM zs_bs_cscj c WHERE c.ksbh = b.ksbh AND c.kskmdm = b.ywk2m) AS ywk2cj,
		(SELECT SUM(c.cj) FROM zs_bs_cscj c WHERE c.ksbh = b.ksbh AND ISNULL(c.kskmdm, '') NOT IN (ISNULL(b.wgym, ''), ISNULL(b.ywk1m, ''), ISNULL(b.ywk2m, ''))) AS ywk3cj,
		(SELECT SUM(CASE WHEN c.cj < 0 THEN 0 ELSE c.cj END) FROM zs_bs_cscj c WHERE c.ksbh = b.ksbh) AS zf
	FROM zs_bbk b
	WHERE EXISTS (SELECT 1 FROM zs_bs_cscj c WHERE c.ksbh = b.ksbh);
GO
