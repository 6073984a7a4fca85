-- Admissions5: the school's exam rooms. SQL Server (T-SQL).

-- The classrooms the doctoral exam rooms are arranged in (Admissions3/ExamRoomAssignmentPage: code,
-- address, seats); no screen keeps them.
INSERT INTO zs_jsjbxx (jsdm, dz, ksrl) VALUES ('101', N'第一教学楼101', 30);
INSERT INTO zs_jsjbxx (jsdm, dz, ksrl) VALUES ('102', N'第一教学楼102', 30);
GO
