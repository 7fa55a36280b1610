-- Base data the shop needs to run: settings, mail account and templates, countries, exchange rates, price formulas,
-- configuration, dictionary lines, the sales user new companies are given, and the catalogue's own choices.
insert into "Setting" ("SettingID", "Version", "UploadFileType", "MailServerAddress", "MailServerPort", "MailAccount", "MailPassword", "IsSSL",
	"UseTestAmount", "CreditCardThreshold", "PayPalThreshold", "AutoAddCrawler", "MaxVisitsPerIPDay", "VerifyBot", "GrossMargin",
	"FilteredBrands", "EnabledTrace", "AccessVerifyThreshold", "ExcludedKeywords")
values ('1', '1.0', '.jpg,.png,.pdf,.xlsx', '127.0.0.1', '2525', 'service@shop.example', '', false,
	false, 5000, 5000, true, 500, false, 0.2, '', false, 50, '');

insert into "Mailbox" ("ID", "Email", "Password", "Server", "Port", "IsSSL", "Type")
values ('a0000000-0000-0000-0000-000000000001', 'service@shop.example', '', '127.0.0.1', 2525, false, 1);

insert into "MessageTemplate" ("TemplateID", "TemplateType", "OwnSite", "TemplateCode", "TemplateTitle", "TemplateContent", "TemplateUrl") values
('b0000000-0000-0000-0000-000000000001', 1, '1', '1001', 'Activate your account',
	'Dear {Contact},<br/>your verification code is <b>{VerifyCode}</b>. It is valid for one day.<br/>Account: {ToAccount}, company code {CompanyCode}.', ''),
('b0000000-0000-0000-0000-000000000008', 1, '1', '1008', 'Feedback: {Title}',
	'Feedback from {Email}:<br/>{Content}', ''),
('b0000000-0000-0000-0000-000000000009', 1, '1', '1009', 'Reset your password',
	'Dear {Contact},<br/>your verification code is <b>{VerifyCode}</b>.', '');

insert into "Region" ("RegionValue", "TwoCode", "NameCN", "NameEN", "TeleCode", "Continent", "Language", "Currency", "IsEnabled", "SerialNo") values
('US', 'US', '美国', 'United States', '1', 'North America', 'English', 'USD', true, 1),
('GB', 'GB', '英国', 'United Kingdom', '44', 'Europe', 'English', 'EUR', true, 2),
('DE', 'DE', '德国', 'Germany', '49', 'Europe', 'English', 'EUR', true, 3),
('HK', 'HK', '香港', 'Hong Kong', '852', 'Asia', 'English', 'HKD', true, 4),
('CN', 'CN', '中国', 'China', '86', 'Asia', 'English', 'CNY', true, 5),
('RU', 'RU', '俄罗斯', 'Russia', '7', 'Europe', 'Russian', 'USD', false, 6);

-- Rates against one base (CNY = 1)
insert into "ExchangeRate" ("ERID", "Currency", "Rate", "LastRate", "CreateTime") values
('c0000000-0000-0000-0000-000000000001', 'CNY', 1, 1, now()),
('c0000000-0000-0000-0000-000000000002', 'USD', 7.1, 7.1, now()),
('c0000000-0000-0000-0000-000000000003', 'EUR', 7.7, 7.7, now()),
('c0000000-0000-0000-0000-000000000004', 'HKD', 0.91, 0.91, now());

insert into "PriceFormula" ("FormulaID", "SerialNo", "FormulaName", "SPValue", "SCOTag", "ECOTag", "EPValue",
	"Qty1", "Rate1", "Qty2", "Rate2", "Qty3", "Rate3", "CreateTime") values
('d0000000-0000-0000-0000-000000000001', 1, 'Under 1 USD', 0, '>=', '<', 1, 1, 1.5, 100, 1.3, 1000, 1.2, now()),
('d0000000-0000-0000-0000-000000000002', 2, '1 USD and more', 1, '>=', '<', 1000000, 1, 1.3, 100, 1.2, 1000, 1.1, now());

insert into "Config" ("ConfigID", "SerialNo", "ConfigCode", "ConfigName", "DataType", "CreateTime") values
('e0000000-0000-0000-0000-000000000001', 1, 'ServicePhone', 'Service phone', 1, now()),
('e0000000-0000-0000-0000-000000000002', 2, 'ServiceEmail', 'Service e-mail', 1, now());
insert into "ConfigMap" ("MapID", "ConfigID", "Language", "ConfigValue") values
('e1000000-0000-0000-0000-000000000001', 'e0000000-0000-0000-0000-000000000001', 'English', '+1 555 0100'),
('e1000000-0000-0000-0000-000000000002', 'e0000000-0000-0000-0000-000000000002', 'English', 'service@shop.example');

insert into "DictLine" ("DictLineID", "DictCode", "SerialNo", "DictValue", "DictText", "DictTextEn") values
('f0000000-0000-0000-0000-000000000001', 'HandlingCharge', 1, 'PayPal', '4.4', '0.3'),
('f0000000-0000-0000-0000-000000000002', 'HandlingCharge', 2, 'CreditCard', '3', ''),
('f0000000-0000-0000-0000-000000000003', 'HandlingCharge', 3, 'WireTransfer', '0', '25'),
('f0000000-0000-0000-0000-000000000004', 'Industry', 1, 'Automotive', 'Automotive', 'Automotive'),
('f0000000-0000-0000-0000-000000000005', 'Industry', 2, 'Industrial', 'Industrial', 'Industrial');

insert into "AdminUser" ("UserID", "UserName", "NickName", "Email", "UserType", "CreateTime", "Status", "FunctionType", "CusCount")
values ('a1000000-0000-0000-0000-000000000001', 'sales@shop.example', 'DefaultSales', 'sales@shop.example', 6, now(), 1, 0, 0);
