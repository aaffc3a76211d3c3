CREATE TABLE dbo.SystemServices
(
    Id INT NOT NULL PRIMARY KEY,
    LastResponseTime DATETIME2 NOT NULL
);
