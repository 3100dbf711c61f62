-- The tables that the admin business layer touches, and the four built-in roles.
CREATE TABLE IF NOT EXISTS "Role" ("Id" uuid PRIMARY KEY, "Name" text NOT NULL);
CREATE TABLE IF NOT EXISTS "User" ("Id" uuid PRIMARY KEY, "Username" text NOT NULL, "Password" text, "RoleId" uuid,
    "FirstName" text, "LastName" text, "IsEnabled" boolean NOT NULL, "Version" integer NOT NULL, "Timestamp" timestamp,
    "IsRemoved" boolean NOT NULL);
CREATE TABLE IF NOT EXISTS "Session" ("Id" uuid PRIMARY KEY, "UserId" uuid NOT NULL);
CREATE TABLE IF NOT EXISTS "UserExtension" ("Id" uuid PRIMARY KEY, "UserId" uuid NOT NULL, "Extension" text NOT NULL);
CREATE TABLE IF NOT EXISTS "Category" ("Id" uuid PRIMARY KEY, "Path" text);
CREATE TABLE IF NOT EXISTS "SystemAlert" ("Id" uuid PRIMARY KEY, "Message" text);
CREATE TABLE IF NOT EXISTS "ClientConfig" ("Type" integer PRIMARY KEY, "Version" integer NOT NULL, "Data" jsonb NOT NULL);
CREATE TABLE IF NOT EXISTS "EntityMeta" ("Kind" text NOT NULL, "Description" text NOT NULL, "DataType" integer NOT NULL, "DataValues" text[]);

-- Search index status: one table per result type, named as IndexStatusBiz's SQL names them.
CREATE TABLE IF NOT EXISTS "Id" ("Status" integer);
CREATE TABLE IF NOT EXISTS "MediaId" ("Status" integer);
CREATE TABLE IF NOT EXISTS "News" ("PostId" uuid, "Status" integer);
CREATE TABLE IF NOT EXISTS "Docment" ("PostId" uuid, "Status" integer);
CREATE TABLE IF NOT EXISTS "Event" ("Status" integer);
CREATE TABLE IF NOT EXISTS "Message" ("Status" integer);
CREATE TABLE IF NOT EXISTS "Discussion" ("Status" integer);
CREATE TABLE IF NOT EXISTS "Comment" ("Status" integer);
CREATE TABLE IF NOT EXISTS "Normal" ("Status" integer);
CREATE TABLE IF NOT EXISTS "Article" ("Status" integer);
CREATE TABLE IF NOT EXISTS "Entity" ("EntityId" uuid, "Status" integer);
CREATE TABLE IF NOT EXISTS "Client" ("ClientId" uuid);
CREATE TABLE IF NOT EXISTS "Account" ("AccountId" uuid, "Status" integer);

INSERT INTO "Role" ("Id", "Name") VALUES
    ('00000000-0000-0000-0000-000000000001', 'Administrator'),
    ('00000000-0000-0000-0000-000000000002', 'Editor'),
    ('00000000-0000-0000-0000-000000000003', 'Contributor'),
    ('00000000-0000-0000-0000-000000000004', 'Reader')
ON CONFLICT ("Id") DO NOTHING;
