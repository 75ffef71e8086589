-- Demo company data for the start (README): a few item groups, items, price lists, languages,
-- customer groups, manufacturers, units and a numbering series. Loaded by scripts/start.sh.
INSERT IGNORE INTO "OITB" ("ItmsGrpCod", "ItmsGrpNam", "Locked") VALUES
  (100, 'Artikel', 'N'), (101, 'Bekleidung', 'N'), (102, 'Zubehör', 'N');
INSERT IGNORE INTO "OPLN" ("ListNum", "ListName", "Factor", "IsGrossPrc") VALUES
  (1, 'Basispreisliste', 1, 'N'), (2, 'Händlerpreise', 0.8, 'N');
INSERT IGNORE INTO "OCRG" ("GroupCode", "GroupName", "GroupType", "Locked", "PriceList") VALUES
  (100, 'Endkunden', 'C', 'N', 1), (101, 'Händler', 'C', 'N', 2);
INSERT IGNORE INTO "OLNG" ("Code", "ShortName", "Name", "SysLang", "Locked") VALUES
  (9, 'D', 'Deutsch', 9, 'N'), (3, 'E', 'Englisch', 3, 'N');
INSERT IGNORE INTO "OMRC" ("FirmCode", "FirmName") VALUES (-1, '- Kein Hersteller -'), (1, 'Nordwind GmbH'), (2, 'Bergwerk AG');
INSERT IGNORE INTO "OUOM" ("UomEntry", "UomCode", "UomName", "Locked") VALUES (1, 'Stk', 'Stück', 'N'), (2, 'Paar', 'Paar', 'N');
INSERT INTO "NNM1" ("ObjectCode", "Series", "SeriesName", "InitialNum", "NextNumber", "LastNum", "BeginStr", "Locked")
  SELECT '4', 10, 'Artikel', 10000, 10000, 99999, 'M', 'N' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM "NNM1" WHERE "ObjectCode" = '4' AND "Series" = 10);
ALTER TABLE "OITM" ADD COLUMN IF NOT EXISTS "U_Farbe" VARCHAR(30);
INSERT IGNORE INTO "CUFD" ("TableID", "FieldID", "AliasID", "Descr", "TypeID", "EditType", "SizeID", "EditSize", "NotNull") VALUES
  ('OITM', 0, 'Farbe', 'Farbe', 'A', ' ', 30, 30, 'N'), ('AITM', 0, 'Farbe', 'Farbe', 'A', ' ', 30, 30, 'N');
INSERT IGNORE INTO "OITM" ("ItemCode", "ItemName", "FrgnName", "ItmsGrpCod", "CodeBars", "InvntItem", "SellItem", "PrchseItem", "SalUnitMsr", "SWeight1", "FirmCode", "UserText", "U_Farbe", "validFor", "frozenFor", "CreateDate") VALUES
  ('A0001', 'Wanderjacke', 'Hiking jacket', 101, '4006381333931', 'Y', 'Y', 'Y', 'Stk', 0.8, 1, 'Wasserdicht', 'Rot', 'Y', 'N', '2026-01-05'),
  ('A0002', 'Wanderhose', 'Hiking trousers', 101, '4006381333948', 'Y', 'Y', 'Y', 'Stk', 0.5, 1, '', 'Blau', 'Y', 'N', '2026-01-05'),
  ('A0003', 'Trinkflasche 0,75 l', 'Water bottle', 102, '4006381333955', 'Y', 'Y', 'Y', 'Stk', 0.2, 2, '', 'Grün', 'Y', 'N', '2026-02-10'),
  ('A0004', 'Wandersocken', 'Hiking socks', 101, '4006381333962', 'Y', 'Y', 'Y', 'Paar', 0.1, 1, '', 'Grau', 'Y', 'N', '2026-02-10'),
  ('A0005', 'Rucksack 30 l', 'Backpack', 102, '4006381333979', 'Y', 'Y', 'Y', 'Stk', 1.1, 2, '', 'Schwarz', 'Y', 'N', '2026-03-01');
INSERT IGNORE INTO "ITM1" ("ItemCode", "PriceList", "Price", "Currency") VALUES
  ('A0001', 1, 129.90, 'EUR'), ('A0001', 2, 99.00, 'EUR'), ('A0002', 1, 89.90, 'EUR'), ('A0002', 2, 69.00, 'EUR'),
  ('A0003', 1, 14.90, 'EUR'), ('A0004', 1, 12.50, 'EUR'), ('A0005', 1, 79.00, 'EUR'), ('A0005', 2, 59.00, 'EUR');
