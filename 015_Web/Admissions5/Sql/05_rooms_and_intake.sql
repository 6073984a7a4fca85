-- Admissions5: the school's exam rooms and the intake of the doctoral online registration. SQL Server (T-SQL).

-- The classrooms the doctoral exam rooms are arranged in (Admissions3/ExamRoomAssignmentPage: code,
-- address, seats); no screen keeps them.
INSERT INTO zs_jsjbxx (jsdm, dz, ksrl) VALUES ('101', N'第一教学楼101', 30);
INSERT INTO zs_jsjbxx (jsdm, dz, ksrl) VALUES ('102', N'第一教学楼102', 30);
GO

-- The current term's intake: the code's seasons are 1 spring and 2 autumn (the lists of
-- GraduateAdmissionPage and dylqspb_bs, the print dynlqmd_print_bs); new applicants take it from here.
UPDATE zs_bszsbmsz SET rxjj = '2' WHERE currentxq = '1';
GO
