-- The jj_Counter database: tables, seed rows, and each stored procedure that the DAL calls as a
-- PostgreSQL function of the same name (the SQL Server stand-in in stubs/SqlServer calls them).
-- Parameters are named as the DAL names them, without '@'; output parameters are OUT parameters.

CREATE TABLE users (
    userid     serial PRIMARY KEY,
    username   varchar(50) NOT NULL,
    userpwd    varchar(50) NOT NULL,
    userstate  int NOT NULL DEFAULT 1,
    usergroup  int NOT NULL DEFAULT 0,
    userpower  text NOT NULL DEFAULT ''
);

CREATE TABLE websites (
    webid      serial PRIMARY KEY,
    webname    varchar(100),
    weburl     varchar(200),
    webstate   int NOT NULL DEFAULT 0,
    userid     int,
    viewstype  int NOT NULL DEFAULT 0,
    initpv     int NOT NULL DEFAULT 0,
    initip     int NOT NULL DEFAULT 0,
    addtime    timestamp NOT NULL DEFAULT localtimestamp
);

CREATE TABLE viewdata (
    id          serial PRIMARY KEY,
    webid       int NOT NULL,
    ip          varchar(50),
    ipno        float,
    urlfrom     varchar(200),
    urlpage     varchar(200),
    oprid       int,
    branid      int,
    pxid        int,
    soid        int,
    sokeyword   varchar(50),
    mac         varchar(50),
    view_alone  int,
    viewtime    timestamp NOT NULL DEFAULT localtimestamp
);
CREATE INDEX viewdata_webid_time ON viewdata (webid, viewtime);

-- IP areas: an address number (a.b.c.d as a*2^24 + b*2^16 + c*2^8 + d) falls in [startip, endip].
CREATE TABLE ipareas (
    id       int PRIMARY KEY,
    startip  float NOT NULL,
    endip    float NOT NULL,
    area     varchar(100) NOT NULL
);

-- Seed: the master admin (login admin / admin; the password as FormsAuthentication's MD5) and the
-- IP areas: "other" (111784, the fallback of Fun_GetStat.GetIPno), loopback and private ranges.
INSERT INTO users (username, userpwd, userstate, usergroup, userpower)
VALUES ('admin', upper(md5('admin')), 1, 1, '');

INSERT INTO ipareas (id, startip, endip, area) VALUES
    (111784, -1, -1, '其他'),
    (1, 2130706432, 2147483647, '本机地址'),
    (2, 167772160, 184549375, '局域网'),
    (3, 2886729728, 2887778303, '局域网'),
    (4, 3232235520, 3232301055, '局域网');

-- Visits ----------------------------------------------------------------------------------------

CREATE FUNCTION Pro_GetIPno(userip float, OUT noid float) AS $$
    SELECT id::float FROM ipareas WHERE $1 BETWEEN startip AND endip ORDER BY endip - startip LIMIT 1;
$$ LANGUAGE sql;

CREATE FUNCTION ProInsertViewdata(webid int, ip text, ipno float, urlfrom text, urlpage text,
    oprid int, branid int, pxid int, soid int, sokeyword text, mac text, view_alone int)
RETURNS void AS $$
    INSERT INTO viewdata (webid, ip, ipno, urlfrom, urlpage, oprid, branid, pxid, soid, sokeyword, mac, view_alone)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12);
$$ LANGUAGE sql;

CREATE FUNCTION Pro_ViewOnClick(webid int, t1 timestamp, t2 timestamp)
RETURNS TABLE ("Id" int, "Webid" int, "IP" varchar, "Ipno" float, "UrlFrom" varchar, "UrlPage" varchar,
    "OprId" int, "BranId" int, "PxId" int, "SoId" int, "SoKeyWord" varchar, "Mac" varchar,
    "View_Alone" int, "ViewTime" timestamp, "vYear" int, "vMonth" int, "vDay" int, "vHour" int) AS $$
    SELECT id, webid, ip, ipno, urlfrom, urlpage, oprid, branid, pxid, soid, sokeyword, mac, view_alone,
        viewtime, extract(year FROM viewtime)::int, extract(month FROM viewtime)::int,
        extract(day FROM viewtime)::int, extract(hour FROM viewtime)::int
    FROM viewdata WHERE webid = $1 AND viewtime >= $2 AND viewtime < $3 ORDER BY id;
$$ LANGUAGE sql;

CREATE FUNCTION Pro_ViewOnClick_IP(webid int, t1 timestamp, t2 timestamp)
RETURNS TABLE ("Id" int, "Webid" int, "IP" varchar, "Ipno" float, "UrlFrom" varchar, "UrlPage" varchar,
    "OprId" int, "BranId" int, "PxId" int, "SoId" int, "SoKeyWord" varchar, "Mac" varchar,
    "View_Alone" int, "ViewTime" timestamp, "vYear" int, "vMonth" int, "vDay" int, "vHour" int,
    "ipinfo" varchar) AS $$
    SELECT v.*, coalesce(a.area, '') FROM Pro_ViewOnClick($1, $2, $3) v
    LEFT JOIN ipareas a ON a.id = v."Ipno";
$$ LANGUAGE sql;

CREATE FUNCTION Pro_ViewDay(webid int)
RETURNS TABLE ("vYear" int, "vMonth" int, "vDay" int, "pvCount" int, "ipCount" int) AS $$
    SELECT extract(year FROM d)::int, extract(month FROM d)::int, extract(day FROM d)::int, pv, ips
    FROM (SELECT viewtime::date AS d, count(*)::int AS pv, count(DISTINCT ip)::int AS ips
          FROM viewdata WHERE webid = $1 GROUP BY viewtime::date) days
    ORDER BY d;
$$ LANGUAGE sql;

-- Sites -----------------------------------------------------------------------------------------

CREATE FUNCTION Pro_WebSiteList()
RETURNS TABLE ("WebId" int, "WebName" varchar, "WebUrl" varchar, "WebState" int, "UserId" int,
    "ViewStype" int, "InitPV" int, "InitIP" int, "AddTime" timestamp) AS $$
    SELECT webid, webname, weburl, webstate, userid, viewstype, initpv, initip, addtime
    FROM websites ORDER BY webid;
$$ LANGUAGE sql;

CREATE FUNCTION pro_websites(webid int)
RETURNS TABLE ("WebId" int, "WebName" varchar, "WebUrl" varchar, "WebState" int, "UserId" int,
    "ViewStype" int, "InitPV" int, "InitIP" int, "AddTime" timestamp) AS $$
    SELECT * FROM Pro_WebSiteList() s WHERE s."WebId" = $1;
$$ LANGUAGE sql;

-- nPower is a comma list of site ids, such as "0,3,7,0".
CREATE FUNCTION Pro_websitesIn(npower text)
RETURNS TABLE ("WebId" int, "WebName" varchar, "WebUrl" varchar, "WebState" int, "UserId" int,
    "ViewStype" int, "InitPV" int, "InitIP" int, "AddTime" timestamp) AS $$
    SELECT * FROM Pro_WebSiteList() s WHERE ',' || $1 || ',' LIKE '%,' || s."WebId" || ',%';
$$ LANGUAGE sql;

-- Adding a site adds its id to its owner's power list.
CREATE FUNCTION Pro_WebSites_Add(webname text, weburl text, webstate int, userid int,
    viewstype int, initpv int, initip int)
RETURNS void AS $$
    WITH site AS (
        INSERT INTO websites (webname, weburl, webstate, userid, viewstype, initpv, initip)
        VALUES ($1, $2, $3, $4, $5, $6, $7) RETURNING webid)
    UPDATE users SET userpower = userpower || ',' || (SELECT webid FROM site) WHERE users.userid = $4;
$$ LANGUAGE sql;

CREATE FUNCTION Pro_Website_Edit(webid int, webname text, weburl text, viewstype int, initpv int, initip int)
RETURNS void AS $$
    UPDATE websites SET webname = $2, weburl = $3, viewstype = $4, initpv = $5, initip = $6
    WHERE websites.webid = $1;
$$ LANGUAGE sql;

CREATE FUNCTION Pro_Website_Delete(webid int) RETURNS void AS $$
    DELETE FROM viewdata WHERE viewdata.webid = $1;
    DELETE FROM websites WHERE websites.webid = $1;
$$ LANGUAGE sql;

CREATE FUNCTION StatViewStype(webid int, OUT vstype int) AS $$
    SELECT viewstype FROM websites WHERE websites.webid = $1;
$$ LANGUAGE sql;

CREATE FUNCTION Pro_WebSum(userid int, OUT wcount int) AS $$
    SELECT count(*)::int FROM websites;
$$ LANGUAGE sql;

CREATE FUNCTION Pro_sum(webid int, OUT sum int) AS $$
    SELECT initpv + (SELECT count(*)::int FROM viewdata v WHERE v.webid = $1)
    FROM websites WHERE websites.webid = $1;
$$ LANGUAGE sql;

-- Rank among all sites by today's visits: 1 + the number of sites with more visits today.
CREATE FUNCTION Pro_DayRank(webid int, OUT rank int) AS $$
    WITH today AS (
        SELECT w.webid AS id, (SELECT count(*) FROM viewdata v
                               WHERE v.webid = w.webid AND v.viewtime >= current_date) AS visits
        FROM websites w)
    SELECT 1 + count(*)::int FROM today
    WHERE visits > coalesce((SELECT visits FROM today WHERE id = $1), 0);
$$ LANGUAGE sql;

-- Users -----------------------------------------------------------------------------------------

CREATE FUNCTION Pro_UserSum(userid int, OUT ucount int) AS $$
    SELECT count(*)::int FROM users;
$$ LANGUAGE sql;

CREATE FUNCTION Pro_UserList()
RETURNS TABLE ("Userid" int, "UserName" varchar, "UserGroup" int, "UserState" int, "UserPower" text) AS $$
    SELECT userid, username, usergroup, userstate, userpower FROM users ORDER BY userid;
$$ LANGUAGE sql;

CREATE FUNCTION Pro_User(uid int)
RETURNS TABLE ("UserId" int, "UserName" varchar, "UserPwd" varchar, "UserState" int, "UserGroup" int,
    "UserPower" text) AS $$
    SELECT userid, username, userpwd, userstate, usergroup, userpower FROM users WHERE userid = $1;
$$ LANGUAGE sql;

CREATE FUNCTION Pro_User_Add(username text, userpwd text, userstate int, usergroup int, userpower text)
RETURNS void AS $$
    INSERT INTO users (username, userpwd, userstate, usergroup, userpower) VALUES ($1, $2, $3, $4, $5);
$$ LANGUAGE sql;

CREATE FUNCTION Pro_User_Edit(userid int, userpwd text, userstate int) RETURNS void AS $$
    UPDATE users SET userpwd = $2, userstate = $3 WHERE users.userid = $1;
$$ LANGUAGE sql;

CREATE FUNCTION Pro_User_Edit_PWD(username text, userpwd text) RETURNS void AS $$
    UPDATE users SET userpwd = $2 WHERE users.username = $1;
$$ LANGUAGE sql;

CREATE FUNCTION Pro_User_Delete(userid int) RETURNS void AS $$
    DELETE FROM users WHERE users.userid = $1;
$$ LANGUAGE sql;

CREATE FUNCTION Pro_CheckUserName(username text, OUT ucount int) AS $$
    SELECT count(*)::int FROM users WHERE users.username = $1;
$$ LANGUAGE sql;

CREATE FUNCTION Pro_CheckUserLogin(username text, userpwd text)
RETURNS TABLE ("UserId" int, "UserName" varchar, "UserState" int, "UserGroup" int, "UserPower" text) AS $$
    SELECT userid, username, userstate, usergroup, userpower FROM users
    WHERE users.username = $1 AND users.userpwd = $2;
$$ LANGUAGE sql;
