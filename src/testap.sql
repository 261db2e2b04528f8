-- testap.dat: the subjects synced from the exam service (frmCheckUpdate) and read by clsMember,
-- Candidate and ExamData.
CREATE TABLE Subject (subjectid TEXT PRIMARY KEY, subjectname TEXT, ver INTEGER);
CREATE TABLE SubjectData (subjectid TEXT PRIMARY KEY, subjectdata TEXT, tagmap TEXT);
