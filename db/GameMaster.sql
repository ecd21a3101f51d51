-- GameMaster.db: the game's schema and its made-up starting rows, built into the player's
-- streaming assets. Each column is declared under the name and case that the scripts read back.
-- Tables named in General.Table are shipped as <name>_master and copied on first start.

CREATE TABLE enemyMasterN (id INTEGER PRIMARY KEY, SRC TEXT, HP TEXT, PAY TEXT, PRISE TEXT, ATTACK TEXT, DOWN INTEGER, OPEN INTEGER, RANK INTEGER);
WITH RECURSIVE f(n) AS (SELECT 1 UNION ALL SELECT n + 1 FROM f WHERE n < 561)
INSERT INTO enemyMasterN SELECT n, 'mon_' || n || '.png', CAST(1000 * n + 50 * n * n AS TEXT), CAST(20 * n AS TEXT),
  CAST(200 * n * n AS TEXT), CAST(100 * n + n * n AS TEXT), 0, n = 1, 1 + (n - 1) / 12 FROM f;

CREATE TABLE Hero_master (id INTEGER PRIMARY KEY, heroName TEXT, Lv INTEGER, Exp INTEGER, Atk INTEGER, Def INTEGER, Sch INTEGER,
  Rank INTEGER, HardLv INTEGER, Weapon INTEGER, Armor INTEGER, Globe INTEGER, Shield INTEGER, Shoes INTEGER, Accesory INTEGER,
  Helm INTEGER, Skill1id INTEGER, Skill1Lv INTEGER, Skill2id INTEGER, Skill2Lv INTEGER, Skill3id INTEGER, Skill3Lv INTEGER);
WITH RECURSIVE h(n) AS (SELECT 1 UNION ALL SELECT n + 1 FROM h WHERE n < 63)
INSERT INTO Hero_master SELECT n, 'Hero ' || n, n = 1, 10 * n, 5 + n % 7, 8 + n % 5, 3 + n % 4, 2 + (n - 1) / 13, 0,
  0, 0, 0, 0, 0, 0, 0, (n - 1) % 45 + 1, 1, (n + 21) % 45 + 1, 1, 0, 0 FROM h;

CREATE TABLE HeroLvUp (id INTEGER PRIMARY KEY, atk INTEGER, def INTEGER, sch INTEGER);
INSERT INTO HeroLvUp SELECT id, 3 + id % 5, 3 + id % 4, 2 + id % 3 FROM Hero_master;

CREATE TABLE skill_master (id INTEGER PRIMARY KEY, name TEXT, desc TEXT, num INTEGER, prise INTEGER, max INTEGER, atk INTEGER, def INTEGER, sch INTEGER);
WITH RECURSIVE s(n) AS (SELECT 1 UNION ALL SELECT n + 1 FROM s WHERE n < 48)
INSERT INTO skill_master SELECT n, 'Skill ' || n, 'Raises attack, defence or search', n, 100 * n, 50,
  CASE n % 3 WHEN 0 THEN 50 ELSE 0 END, CASE n % 3 WHEN 1 THEN 50 ELSE 0 END, CASE n % 3 WHEN 2 THEN 50 ELSE 0 END FROM s;
INSERT INTO skill_master VALUES (49, 'Training', 'More exp for each tap; from Lv1 exp also comes by itself', 49, 100, 100, 0, 0, 0),
  (50, 'Self training', 'Exp comes by itself faster with each level, once Training is Lv1', 50, 500, 100, 0, 0, 0),
  (51, 'Auto move', 'The party walks by itself', 51, 1000, 1, 0, 0, 0),
  (52, 'Dimension move', 'Start over in the next dimension', 52, 1000000, 1, 0, 0, 0);

CREATE TABLE hero_skill (id INTEGER PRIMARY KEY, hid INTEGER, sid INTEGER, lv INTEGER);
INSERT INTO hero_skill (hid, sid, lv) VALUES (0, 49, 0), (0, 50, 0), (0, 51, 0), (0, 52, 0);
INSERT INTO hero_skill (hid, sid, lv) SELECT id, Skill1id, 0 FROM Hero_master;
INSERT INTO hero_skill (hid, sid, lv) SELECT id, Skill2id, 0 FROM Hero_master;

CREATE TABLE guild_Name_master (id INTEGER PRIMARY KEY, name TEXT);
WITH RECURSIVE g(n) AS (SELECT 1 UNION ALL SELECT n + 1 FROM g WHERE n < 9)
INSERT INTO guild_Name_master SELECT n, 'Guild ' || n FROM g;
CREATE TABLE guild_hero_master (id INTEGER PRIMARY KEY, guildid INTEGER);
INSERT INTO guild_hero_master SELECT id, (id - 1) % 9 + 1 FROM Hero_master;

CREATE TABLE Party_master (id INTEGER PRIMARY KEY, name TEXT, p1 INTEGER, p2 INTEGER, p3 INTEGER, p4 INTEGER, p5 INTEGER);

CREATE TABLE Quest_master (id INTEGER PRIMARY KEY, Name TEXT, Time TEXT, Go INTEGER, GoParty INTEGER, Return TEXT, Rank INTEGER);
WITH RECURSIVE q(n) AS (SELECT 1 UNION ALL SELECT n + 1 FROM q WHERE n < 15)
INSERT INTO Quest_master SELECT n, 'Quest ' || n, (n / 2) || ':' || ((n % 2) * 30) || ':0', 0, 0, '', n - 1 FROM q;

CREATE TABLE item_master (id INTEGER PRIMARY KEY, type INTEGER, typeid INTEGER, lv INTEGER, plus INTEGER, skillid INTEGER, skilllv INTEGER, equip INTEGER);

CREATE TABLE wtype (id INTEGER PRIMARY KEY, typename TEXT);
INSERT INTO wtype VALUES (1, 'Sword'), (2, 'Axe'), (3, 'Spear'), (4, 'Bow'), (5, 'Staff');

-- Three items of each rank from 0 to 10 in each equipment table.
CREATE TABLE weapon_master (id INTEGER PRIMARY KEY, name TEXT, src TEXT, attack INTEGER, wtype INTEGER, rank INTEGER, Get INTEGER);
WITH RECURSIVE i(n) AS (SELECT 1 UNION ALL SELECT n + 1 FROM i WHERE n < 33)
INSERT INTO weapon_master SELECT n, 'Weapon ' || n, 'weapon_' || n || '.png', 10 * n, (n - 1) % 5 + 1, (n - 1) / 3, 0 FROM i;
CREATE TABLE helm_master (id INTEGER PRIMARY KEY, name TEXT, src TEXT, defence INTEGER, rank INTEGER, Get INTEGER);
WITH RECURSIVE i(n) AS (SELECT 1 UNION ALL SELECT n + 1 FROM i WHERE n < 33)
INSERT INTO helm_master SELECT n, 'Helm ' || n, 'helm_' || n || '.png', 5 * n, (n - 1) / 3, 0 FROM i;
CREATE TABLE armor_master AS SELECT * FROM helm_master WHERE 0;
INSERT INTO armor_master SELECT id, 'Armor ' || id, 'armor_' || id || '.png', 8 * id, rank, 0 FROM helm_master;
CREATE TABLE shield_master AS SELECT * FROM helm_master WHERE 0;
INSERT INTO shield_master SELECT id, 'Shield ' || id, 'shield_' || id || '.png', 6 * id, rank, 0 FROM helm_master;
CREATE TABLE shoes_master AS SELECT * FROM helm_master WHERE 0;
INSERT INTO shoes_master SELECT id, 'Shoes ' || id, 'shoes_' || id || '.png', 4 * id, rank, 0 FROM helm_master;
CREATE TABLE globe_master AS SELECT * FROM helm_master WHERE 0;
INSERT INTO globe_master SELECT id, 'Gloves ' || id, 'globe_' || id || '.png', 4 * id, rank, 0 FROM helm_master;
CREATE TABLE accesory_master AS SELECT * FROM helm_master WHERE 0;
INSERT INTO accesory_master SELECT id, 'Ring ' || id, 'accesory_' || id || '.png', 0, rank, 0 FROM helm_master;

CREATE TABLE achievement (id INTEGER PRIMARY KEY, name TEXT, desc TEXT, sprite TEXT, get INTEGER);
WITH RECURSIVE a(n) AS (SELECT 1 UNION ALL SELECT n + 1 FROM a WHERE n < 48)
INSERT INTO achievement SELECT n, 'Medal ' || n, 'Medal ' || n || ' won', 'medal_' || n, 0 FROM a;
