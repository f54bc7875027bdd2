-- The Afx database: a schema an area, a table an entity (Lannera.Afx maps Area.Entity to area.entity).
CREATE SCHEMA crm;
CREATE SCHEMA doc;
CREATE SCHEMA form;
CREATE SCHEMA integration;
CREATE SCHEMA report;
CREATE SCHEMA security;
CREATE SCHEMA sys;

CREATE TABLE sys.entity (
   entityid serial PRIMARY KEY,
   entityname text NOT NULL UNIQUE,
   entitytablename text NOT NULL,
   entitykey text,
   entityviewname text,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE sys.setting (
   settingname text PRIMARY KEY,
   settingvalue text,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE security.application (
   applicationid smallserial PRIMARY KEY,
   name text NOT NULL UNIQUE,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE security.securable (
   securableid smallserial PRIMARY KEY,
   name text NOT NULL UNIQUE,
   description text,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE security.role (
   roleid smallserial PRIMARY KEY,
   name text NOT NULL UNIQUE,
   applicationid smallint NOT NULL,
   createddate timestamp NOT NULL, createdbyid bigint NOT NULL, updateddate timestamp NOT NULL, updatedbyid bigint NOT NULL,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE security.rolesecurable (
   roleid smallint NOT NULL,
   securableid smallint NOT NULL,
   PRIMARY KEY (roleid, securableid));

CREATE TABLE security.user (
   userid bigserial PRIMARY KEY,
   firstname text NOT NULL,
   lastname text NOT NULL,
   ntaccount text NOT NULL UNIQUE,
   email text,
   userstatusid smallint NOT NULL,
   createddate timestamp NOT NULL, createdbyid bigint NOT NULL, updateddate timestamp NOT NULL, updatedbyid bigint NOT NULL,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE security.userrole (
   userid bigint NOT NULL,
   roleid smallint NOT NULL,
   PRIMARY KEY (userid, roleid));

CREATE TABLE integration.connectiontype (
   connectiontypeid smallint PRIMARY KEY,
   description text NOT NULL UNIQUE);

CREATE TABLE integration.authtype (
   authtypeid smallint PRIMARY KEY,
   description text NOT NULL UNIQUE);

CREATE TABLE integration.commandtype (
   commandtypeid smallint PRIMARY KEY,
   description text NOT NULL UNIQUE);

CREATE TABLE integration.connection (
   connectionid smallserial PRIMARY KEY,
   connectiontypeid smallint NOT NULL,
   connectionstring text NOT NULL UNIQUE,
   authtypeid smallint NOT NULL,
   authdomain text, authuser text, authpassword text,
   createddate timestamp NOT NULL, createdbyid bigint NOT NULL, updateddate timestamp NOT NULL, updatedbyid bigint NOT NULL,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE integration.datasource (
   datasourceid serial PRIMARY KEY,
   datasourcename text NOT NULL UNIQUE,
   connectionid smallint NOT NULL,
   commandtypeid smallint NOT NULL,
   requestquery text NOT NULL,
   requestheaders text,
   entityschema text,
   createddate timestamp NOT NULL, createdbyid bigint NOT NULL, updateddate timestamp NOT NULL, updatedbyid bigint NOT NULL,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE doc.documentmimetype (
   documentmimetypeid smallserial PRIMARY KEY,
   mimetype text NOT NULL UNIQUE,
   iconfilename text,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE doc.documentstoretype (
   documentstoretypeid smallserial PRIMARY KEY,
   description text NOT NULL UNIQUE);

CREATE VIEW doc.docauthtype AS SELECT authtypeid, description FROM integration.authtype;

CREATE TABLE doc.documentstorelocation (
   documentstorelocationid smallserial PRIMARY KEY,
   title text NOT NULL UNIQUE,
   documentstoretypeid smallint NOT NULL,
   connectionstring text,
   authtypeid smallint NOT NULL,
   authdomain text, authuser text, authpassword text,
   createddate timestamp NOT NULL, createdbyid bigint NOT NULL, updateddate timestamp NOT NULL, updatedbyid bigint NOT NULL,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE doc.documenttype (
   documenttypeid smallint PRIMARY KEY,
   description text NOT NULL UNIQUE,
   isdocumenttemplate boolean NOT NULL DEFAULT false,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE doc.document (
   documentid bigserial PRIMARY KEY,
   title text NOT NULL UNIQUE,
   documenttypeid smallint NOT NULL,
   documentmimetypeid smallint NOT NULL,
   documentstorelocationid smallint NOT NULL,
   entityid integer NOT NULL,
   itemid bigint NOT NULL,
   createddate timestamp NOT NULL, createdbyid bigint NOT NULL, updateddate timestamp NOT NULL, updatedbyid bigint NOT NULL,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE doc.documentstore (
   documentstoreid bigserial PRIMARY KEY,
   documentid bigint NOT NULL,
   version integer NOT NULL,
   contentblob bytea,
   ext text, mimetype text, size integer NOT NULL, name text);

CREATE TABLE form.checklisttemplatestatus (
   checklisttemplatestatusid smallint PRIMARY KEY,
   description text NOT NULL UNIQUE);

CREATE VIEW form.checklistentity AS SELECT entityid, entityname, iscancelled FROM sys.entity;

CREATE TABLE form.checklisttemplate (
   checklisttemplateid bigserial PRIMARY KEY,
   checklisttitle text NOT NULL UNIQUE,
   checklisttemplatestatusid smallint NOT NULL,
   entityid integer NOT NULL,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE form.capturefield (
   capturefieldid smallint PRIMARY KEY,
   description text NOT NULL UNIQUE);

CREATE TABLE form.checklisttemplatequestion (
   checklisttemplatequestionid smallserial PRIMARY KEY,
   checklisttemplateid bigint NOT NULL,
   question text NOT NULL,
   capturefieldid smallint NOT NULL,
   iscancelled boolean NOT NULL DEFAULT false,
   UNIQUE (checklisttemplateid, question));

CREATE TABLE form.layout (
   layoutid bigserial PRIMARY KEY,
   title text NOT NULL UNIQUE,
   html text, scriptui text, scriptvalidation text, scriptevents text,
   createddate timestamp NOT NULL, createdbyid bigint NOT NULL, updateddate timestamp NOT NULL, updatedbyid bigint NOT NULL,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE form.layoutdatasource (
   layoutid bigint NOT NULL,
   datasourceid integer NOT NULL,
   PRIMARY KEY (layoutid, datasourceid));

CREATE TABLE report.group (
   reportgroupid serial PRIMARY KEY,
   description text NOT NULL UNIQUE,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE report.server (
   reportserverid serial PRIMARY KEY,
   title text NOT NULL UNIQUE,
   serverurl text,
   authtypeid smallint NOT NULL,
   createddate timestamp NOT NULL, createdbyid bigint NOT NULL, updateddate timestamp NOT NULL, updatedbyid bigint NOT NULL,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE report.reportdefinition (
   reportdefinitionid serial PRIMARY KEY,
   title text NOT NULL UNIQUE,
   description text, reportfolder text, reportname text,
   reportgroupid integer NOT NULL,
   reportserverid integer NOT NULL,
   entityid integer NOT NULL,
   checklisttemplateid bigint NOT NULL,
   createddate timestamp NOT NULL, createdbyid bigint NOT NULL, updateddate timestamp NOT NULL, updatedbyid bigint NOT NULL,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE VIEW report.reportrole AS SELECT roleid, name, iscancelled FROM security.role;

CREATE TABLE report.reportsecurity (
   reportsecurityid bigserial PRIMARY KEY,
   reportdefinitionid integer NOT NULL,
   roleid smallint NOT NULL,
   createdbyid bigint NOT NULL,
   UNIQUE (reportdefinitionid, roleid));

CREATE TABLE crm.messagetype (
   messagetypeid smallserial PRIMARY KEY,
   description text NOT NULL UNIQUE,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE crm.messagetemplate (
   messagetemplateid bigserial PRIMARY KEY,
   messagetypeid smallint NOT NULL,
   subject text NOT NULL UNIQUE,
   message text,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE crm.message (
   messageid bigserial PRIMARY KEY,
   messagetypeid smallint NOT NULL,
   messagetemplateid bigint NOT NULL,
   recipient text NOT NULL,
   messagedate timestamp NOT NULL);

CREATE TABLE crm.querysource (
   querysourceid smallserial PRIMARY KEY,
   description text NOT NULL UNIQUE,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE crm.querystatus (
   querystatusid smallserial PRIMARY KEY,
   description text NOT NULL UNIQUE,
   iscancelled boolean NOT NULL DEFAULT false);

CREATE TABLE crm.querytype (
   querytypeid smallserial PRIMARY KEY,
   description text NOT NULL UNIQUE,
   roleid smallint NOT NULL,
   iscancelled boolean NOT NULL DEFAULT false);

-- Lookup rows. A document store type of 2 is a database, tested as connection type 1; any other is a folder (type 5).
INSERT INTO integration.connectiontype VALUES (1, 'Database (PostgreSQL)'), (5, 'Folder');
INSERT INTO integration.authtype VALUES (1, 'None'), (2, 'User and password');
INSERT INTO integration.commandtype VALUES (1, 'Text'), (4, 'Stored procedure');
INSERT INTO doc.documentstoretype (documentstoretypeid, description) VALUES (1, 'Folder'), (2, 'Database');
SELECT setval('doc.documentstoretype_documentstoretypeid_seq', 2);
INSERT INTO form.checklisttemplatestatus VALUES (1, 'Draft'), (2, 'Active'), (3, 'Retired');
INSERT INTO form.capturefield VALUES (1, 'Text'), (2, 'Number'), (3, 'Date'), (4, 'Yes or no');

-- The administrator, whose NTAccount is an account of the domain stand-in (stubs/domain-accounts.txt).
INSERT INTO security.user (firstname, lastname, ntaccount, email, userstatusid, createddate, createdbyid, updateddate, updatedbyid)
   VALUES ('Afx', 'Administrator', 'admin', 'admin@localhost', 1, now(), 0, now(), 0);
