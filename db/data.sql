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
('b0000000-0000-0000-0000-000000000002', 1, '1', '1002', 'Reset your password',
	'Dear {Contact},<br/>your code to reset the password is <b>{VerifyCode}</b>. {LinkUrl}', '');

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

-- Language pack (LangNode/LangTag): RedisService.CacheLanguage caches it under the language name; the services' message texts
-- (_configData.WarningMsg.txtN ...) and Common/GetLangPack read it from there.
insert into "LangNode" ("NodeID", "SerialNo", "NodeName", "NodeTitle", "IsSystem", "CreateTime") values
('00000001-1a00-0000-0000-000000000000', 1, 'WarningMsg', 'WarningMsg', true, now()),
('00000002-1a00-0000-0000-000000000000', 2, 'Validate', 'Validate', true, now()),
('00000003-1a00-0000-0000-000000000000', 3, 'SuccessMsg', 'SuccessMsg', true, now());
insert into "LangTag" ("TagID", "NodeID", "SerialNo", "Language", "TagKey", "TagValue") values
('00000001-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 1, 'English', 'title', 'Notice'),
('00000002-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 2, 'English', 'txt3', 'This e-mail address is already registered and activated.'),
('00000003-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 3, 'English', 'txt6', 'This account has been disabled. Please contact us.'),
('00000004-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 4, 'English', 'txt7', 'Registration failed. Please try again.'),
('00000005-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 5, 'English', 'txt8', 'The verification token is missing.'),
('00000006-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 6, 'English', 'txt9', 'The verification token is invalid or has expired.'),
('00000007-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 7, 'English', 'txt10', 'This account does not exist.'),
('00000008-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 8, 'English', 'txt12', 'Invalid password: it is wrong or not 8 to 20 characters long.'),
('00000009-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 9, 'English', 'txt13', 'The new password and its confirmation do not match.'),
('0000000a-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 10, 'English', 'txt14', 'The old password is incorrect.'),
('0000000b-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 11, 'English', 'txt15', 'The old password must be 8 to 20 characters long.'),
('0000000c-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 12, 'English', 'txt16', 'The new password must be 8 to 20 characters long.'),
('0000000d-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 13, 'English', 'txt17', 'The new password must differ from the old password.'),
('0000000e-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 14, 'English', 'txt18', 'Please confirm the new password.'),
('0000000f-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 15, 'English', 'txt19', 'The password confirmation must be 8 to 20 characters long.'),
('00000010-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 16, 'English', 'txt23', 'No active account was found for this e-mail address.'),
('00000011-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 17, 'English', 'txt25', 'Please enter your e-mail address.'),
('00000012-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 18, 'English', 'txt26', 'This e-mail address is already subscribed.'),
('00000013-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 19, 'English', 'txt28', 'Please provide your company information.'),
('00000014-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 20, 'English', 'txt30', 'No address was received.'),
('00000015-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 21, 'English', 'txt32', 'Please enter your comment.'),
('00000016-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 22, 'English', 'txt34', 'Please choose a shipping address.'),
('00000017-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 23, 'English', 'txt35', 'Please choose a billing address.'),
('00000018-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 24, 'English', 'txt36', 'Please choose a shipping method.'),
('00000019-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 25, 'English', 'txt37', 'The shipping address was not found.'),
('0000001a-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 26, 'English', 'txt38', 'The billing address was not found.'),
('0000001b-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 27, 'English', 'txt39', 'We cannot ship to the country of this address.'),
('0000001c-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 28, 'English', 'txt40', 'The chosen shipping method is not available for this country.'),
('0000001d-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 29, 'English', 'txt41', 'Please choose your country.'),
('0000001e-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 30, 'English', 'txt42', 'Please enter a coupon code.'),
('0000001f-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 31, 'English', 'txt43', 'This coupon is invalid or has expired.'),
('00000020-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 32, 'English', 'txt44', 'This coupon has already been used.'),
('00000021-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 33, 'English', 'txt45', 'The order amount is below this coupon''s minimum.'),
('00000022-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 34, 'English', 'txt47', 'Too many orders from your network today. Please sign in to order.'),
('00000023-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 35, 'English', 'txt48', 'The order was not found.'),
('00000024-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 36, 'English', 'txt49', 'This order is already being processed and can no longer be cancelled.'),
('00000025-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 37, 'English', 'txt50', 'The order has been cancelled.'),
('00000026-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 38, 'English', 'txt54', 'The order has no items.'),
('00000027-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 39, 'English', 'txt56', 'Please choose the address to delete.'),
('00000028-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 40, 'English', 'txt57', 'Please give a rating.'),
('00000029-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 41, 'English', 'txt58', 'The order amount must be greater than zero to use a coupon.'),
('0000002a-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 42, 'English', 'txt63', 'Please enter a part number.'),
('0000002b-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 43, 'English', 'txt64', 'No product was given.'),
('0000002c-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 44, 'English', 'txt65', 'The cart item was not found.'),
('0000002d-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 45, 'English', 'txt66', 'Please choose the cart items to remove.'),
('0000002e-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 46, 'English', 'txt68', 'The address could not be saved.'),
('0000002f-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 47, 'English', 'txt69', 'The reset code is invalid or has expired.'),
('00000030-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 48, 'English', 'txt70', 'Please enter a subject.'),
('00000031-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 49, 'English', 'txt72', 'Only Excel files (.xls, .xlsx) can be uploaded.'),
('00000032-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 50, 'English', 'txt73', 'This product has no price and cannot be added to the cart.'),
('00000033-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 51, 'English', 'txt74', 'The article was not found.'),
('00000034-1b00-0000-0000-000000000000', '00000001-1a00-0000-0000-000000000000', 52, 'English', 'txt75', 'The comment was not found or is not yours.'),
('00000035-1b00-0000-0000-000000000000', '00000002-1a00-0000-0000-000000000000', 1, 'English', 'title', 'Please check your input'),
('00000036-1b00-0000-0000-000000000000', '00000002-1a00-0000-0000-000000000000', 2, 'English', 'txt1', 'Please enter your user name (e-mail address).'),
('00000037-1b00-0000-0000-000000000000', '00000002-1a00-0000-0000-000000000000', 3, 'English', 'txt2', 'Please enter an e-mail address.'),
('00000038-1b00-0000-0000-000000000000', '00000002-1a00-0000-0000-000000000000', 4, 'English', 'txt3', 'Please enter a valid e-mail address.'),
('00000039-1b00-0000-0000-000000000000', '00000002-1a00-0000-0000-000000000000', 5, 'English', 'txt4', 'Please enter your password.'),
('0000003a-1b00-0000-0000-000000000000', '00000002-1a00-0000-0000-000000000000', 6, 'English', 'txt5', 'Please enter your old password.'),
('0000003b-1b00-0000-0000-000000000000', '00000002-1a00-0000-0000-000000000000', 7, 'English', 'txt6', 'Please enter a new password.'),
('0000003c-1b00-0000-0000-000000000000', '00000002-1a00-0000-0000-000000000000', 8, 'English', 'txt12', 'Please enter a contact name.'),
('0000003d-1b00-0000-0000-000000000000', '00000002-1a00-0000-0000-000000000000', 9, 'English', 'txt14', 'Please enter your company name.'),
('0000003e-1b00-0000-0000-000000000000', '00000002-1a00-0000-0000-000000000000', 10, 'English', 'txt16', 'Please choose a country.'),
('0000003f-1b00-0000-0000-000000000000', '00000002-1a00-0000-0000-000000000000', 11, 'English', 'txt20', 'Please enter your message.'),
('00000040-1b00-0000-0000-000000000000', '00000003-1a00-0000-0000-000000000000', 1, 'English', 'txt2', 'Saved successfully.'),
('00000041-1b00-0000-0000-000000000000', '00000003-1a00-0000-0000-000000000000', 2, 'English', 'txt4', 'Thank you for subscribing.'),
('00000042-1b00-0000-0000-000000000000', '00000003-1a00-0000-0000-000000000000', 3, 'English', 'txt9', 'The payment record has been updated.'),
('00000043-1b00-0000-0000-000000000000', '00000003-1a00-0000-0000-000000000000', 4, 'English', 'txt17', 'Your password has been changed.'),
('00000044-1b00-0000-0000-000000000000', '00000003-1a00-0000-0000-000000000000', 5, 'English', 'txt51', 'The payment record has been added.');

-- article: articles with tags, an author and FAQ (Article jobs: home, list, tags, detail, likes, comments, help, author)
insert into "ArticleAuthor" ("AuthorID", "Name", "FullName", "Email", "Description", "CreateTime") values
('d0000000-0000-0000-0000-000000000001', 'jane-doe', 'Jane Doe', 'jane@shop.example', 'Field application engineer.', '2024-01-01');

insert into "Article" ("ArticleID", "ArticleNo", "ArticleTitle", "CustomName", "SerialNo", "ArticleType", "PublishTime", "CreateTime",
	"Language", "Content", "Abstract", "Views", "Like", "IsEnabled", "IsTop", "AuthorID", "IsHandPick") values
('e0000000-0000-0000-0000-000000000001', 'ART0001', 'MOSFET basics', 'mosfet-basics', 1, 'News', '2024-03-01', '2024-03-01',
	'English', '<p>How a MOSFET switches.</p>', 'How a MOSFET switches.', 0, 0, true, true, 'd0000000-0000-0000-0000-000000000001', 3),
('e0000000-0000-0000-0000-000000000002', 'ART0002', 'Choosing a buck converter', 'choosing-a-buck-converter', 2, 'Blog', '2024-02-01', '2024-02-01',
	'English', '<p>Ripple, efficiency and layout.</p>', 'Ripple, efficiency and layout.', 0, 0, true, false, 'd0000000-0000-0000-0000-000000000001', 0),
('e0000000-0000-0000-0000-000000000003', 'ART0003', 'Motor driver solution', 'motor-driver-solution', 3, 'Solution', '2024-01-01', '2024-01-01',
	'English', '<p>A half-bridge motor driver.</p>', 'A half-bridge motor driver.', 0, 0, true, false, null, 0),
('e0000000-0000-0000-0000-000000000004', 'ART0004', 'Shipping policy', 'shipping-policy', 1, 'Help', '2023-01-01', '2023-01-01',
	'English', '<p>Orders ship within two days.</p>', 'Orders ship within two days.', 0, 0, true, false, null, 0),
('e0000000-0000-0000-0000-000000000005', 'ART0005', 'Withdrawn MOSFET note', 'withdrawn-mosfet-note', 4, 'News', '2024-04-01', '2024-04-01',
	'English', '<p>Withdrawn.</p>', 'Withdrawn.', 0, 0, false, false, 'd0000000-0000-0000-0000-000000000001', 0);

insert into "ArticleTag" ("ArticleNo", "Tag") values
('ART0001', 'MOSFET'), ('ART0001', 'Power'), ('ART0002', 'Power'), ('ART0003', 'Power'), ('ART0003', 'Motor'), ('ART0005', 'MOSFET');

insert into "ArticleFAQ" ("ArticleID", "Question", "Answer") values
('e0000000-0000-0000-0000-000000000001', 'What is the gate threshold?', 'The gate voltage at which the channel starts to conduct.');

insert into "ArticleComments" ("ArticleID", "ArticleTitle", "UserName", "Email", "Content", "CreateTime", "IsVisible") values
('e0000000-0000-0000-0000-000000000002', 'Choosing a buck converter', 'Reader', 'reader@shop.example', 'Very clear, thanks.', '2024-02-02', true),
('e0000000-0000-0000-0000-000000000002', 'Choosing a buck converter', 'Spammer', 'spam@shop.example', 'Hidden spam comment.', '2024-02-03', false);
insert into "ArticleComments" ("ArticleID", "ArticleTitle", "UserName", "Email", "Content", "ParentCommentsId", "CreateTime", "IsVisible")
select "ArticleID", "ArticleTitle", 'Jane Doe', 'jane@shop.example', 'Glad it helped.', "ArticleCommentsID", '2024-02-04', true
from "ArticleComments" where "Content" = 'Very clear, thanks.';

-- simple: an advert with its pictures (English, Chinese) for Advert/GetAdvert; coupons for Coupon/GetCouponList and
-- Coupon/CheckAndGetCoupon: 10% off, 10 USD off from 100 USD, one expired and one given to the sales user only.
insert into "Advert" ("AdvertID", "SerialNo", "AdvertName", "AdvertCode", "AdvertType", "Desc", "Width", "Height", "IsEnabled", "CreateTime") values
('a2000000-0000-0000-0000-000000000001', 1, 'Home banner', 'HomeBanner', 'Banner', 'Top of the home page', 1920, 400, true, now());
insert into "AdvertMap" ("MapID", "AdvertID", "SerialNo", "Language", "PicUrl", "LinkUrl", "Title", "IsEnabled") values
('a2100000-0000-0000-0000-000000000001', 'a2000000-0000-0000-0000-000000000001', 2, 'English', '/upload/advert/new-parts.jpg', '/products', 'New parts every week', true),
('a2100000-0000-0000-0000-000000000002', 'a2000000-0000-0000-0000-000000000001', 1, 'English', '/upload/advert/free-shipping.jpg', '/help/shipping', 'Free shipping from 500 USD', true),
('a2100000-0000-0000-0000-000000000003', 'a2000000-0000-0000-0000-000000000001', 1, 'Chinese', '/upload/advert/new-parts-cn.jpg', '/products', '每周新品', true);
insert into "Coupon" ("CouponID", "CouponCode", "CouponName", "CouponType", "FaceAmount", "MinimumCharge", "Discount", "CreateTime", "EffectiveTime", "ExpirationTime", "Description", "IsEnabled") values
('a3000000-0000-0000-0000-000000000001', 'SAVE10', '10% off', 1, 0, 0, 9, now(), now() - interval '1 day', now() + interval '10 years', '10% off the goods', true),
('a3000000-0000-0000-0000-000000000002', 'MINUS10', '10 USD off', 2, 10, 100, 0, now(), now() - interval '1 day', now() + interval '10 years', '10 USD off from 100 USD', true),
('a3000000-0000-0000-0000-000000000003', 'OLD5', '5 USD off (expired)', 2, 5, 50, 0, now(), now() - interval '2 years', now() - interval '1 year', 'Expired', true),
('a3000000-0000-0000-0000-000000000004', 'SALES20', '20 USD off for one customer', 2, 20, 100, 0, now(), now() - interval '1 day', now() + interval '10 years', 'Given to one customer', true);
insert into "CouponLink" ("UserID", "CouponID", "CreateTime", "UserName") values
('a1000000-0000-0000-0000-000000000001', 'a3000000-0000-0000-0000-000000000004', now(), 'sales@shop.example');

-- catalogue: curated categories, brands, products and modules, consistent with stubs/catalogue/data.json
-- (categories 1/11/12/13, 2/21/22, 3/31; brands 101-106; products 1001-1010)
insert into "Category" ("ID", "CategoryName", "Define", "ArticleIDs") values
(1, 'Integrated Circuits (ICs)', 'Microcontrollers, op amps and voltage regulators from leading makers.', 'e0000000-0000-0000-0000-000000000002'),
(2, 'Discrete Semiconductor Products', '', ''),
(3, 'Capacitors', '', '');
insert into "CategoryFAQ" ("CategoryID", "SortNo", "Question", "Answer") values
(1, 1, 'Are all ICs RoHS compliant?', 'Every IC listed here is RoHS compliant.');
insert into "CategoryRelated" ("CategoryID", "Related") values
(1, 'Discrete Semiconductor Products');
insert into "CategoryPopularProduct" ("CategoryID", "ProductID", "MFG", "PartNo") values
(1, 1001, 'Texas Instruments', 'LM358DR'),
(1, 1004, 'STMicroelectronics', 'STM32F103C8T6');
insert into "CategoryRelation" ("NewID", "OldID", "ParentID", "StandName", "CustomName", "CategoryName") values
(1, '5a000000-0000-0000-0000-000000000001', null, 'integrated-circuits-ics', 'integrated-circuits-ics', 'Integrated Circuits (ICs)'),
(2, '5a000000-0000-0000-0000-000000000002', null, 'discrete-semiconductor-products', 'discretes', 'Discrete Semiconductor Products');
insert into "CustomCategory" ("CategoryID", "CategoryName", "StandCategory", "IconPath", "InNavigation", "InPopular", "CreateTime", "UpdateTime") values
(1, 'Integrated Circuits (ICs)', 'integrated-circuits-ics', 'icon/ics.png', true, true, now(), now()),
(2, 'Discrete Semiconductor Products', 'discrete-semiconductor-products', 'icon/discretes.png', true, false, now(), now()),
(3, 'Capacitors', 'capacitors', 'icon/capacitors.png', false, true, now(), now());
insert into "CustomManufacturer" ("MfgID", "SerialNo", "MfgName", "InNavigation", "InFeatured", "CreateTime", "UpdateTime") values
(101, 1, 'Texas Instruments', true, true, now(), now()),
(102, 2, 'STMicroelectronics', true, true, now(), now()),
(105, 3, 'Murata Electronics', false, true, now(), now());
insert into "ManufacturerRelation" ("NewID", "OldID", "StandName", "CustomName", "MfgName") values
(101, 1, 'texas-instruments', 'texas-instruments', 'Texas Instruments'),
(102, 2, 'stmicroelectronics', 'stmicroelectronics', 'STMicroelectronics');
insert into "RedirectUrl" ("ID", "Type", "CreateTime", "CustomName", "RedirectCustomName") values
('5b000000-0000-0000-0000-000000000001', 2, now(), 'freescale', 'nxp-usa-inc');
insert into "TDKConfig" ("TDKID", "TDKCode", "TDKName", "TDKType", "CreateTime") values
('5c000000-0000-0000-0000-000000000001', 'MFDDetail', 'Manufacturer detail', 1, now());
insert into "TDKMap" ("MapID", "TDKID", "CustomName", "MFG", "Description", "CreateTime") values
('5d000000-0000-0000-0000-000000000001', '5c000000-0000-0000-0000-000000000001', 'texas-instruments', 'Texas Instruments', 'Texas Instruments: op amps, regulators and more, in stock.', now());
insert into "CustomProduct" ("ProductID", "PartNo", "MFG", "IsFeatured", "IsHot", "IsNew", "CategoryID", "CategoryName", "CreateTime", "UpdateTime") values
(1001, 'LM358DR', 'Texas Instruments', true, false, false, 1, 'Integrated Circuits (ICs)', now(), now()),
(1003, 'LM317T', 'Texas Instruments', false, true, false, 1, 'Integrated Circuits (ICs)', now(), now()),
(1004, 'STM32F103C8T6', 'STMicroelectronics', true, true, false, 1, 'Integrated Circuits (ICs)', now(), now()),
(1007, '2N7002', 'onsemi', true, false, false, 2, 'Discrete Semiconductor Products', now(), now()),
(1010, 'GRM188R71H104KA93D', 'Murata Electronics', false, true, false, 3, 'Capacitors', now(), now());
insert into "Module" ("ModuleID", "Title", "PicUrl", "LinkUrl", "IsEnabled") values
(1, 'Microcontrollers', 'module/mcu.png', '/module/1', true),
(2, 'Old offers', 'module/old.png', '/module/2', false);
insert into "ModuleMap" ("ModuleID", "Language", "Title", "Description", "IsEnabled") values
(1, 'English', '32-bit microcontrollers', 'ARM Cortex-M parts from ST and NXP.', true),
(2, 'English', 'Old offers', 'No longer shown.', true);
insert into "ModuleProduct" ("ModuleID", "ProductID", "PartNo", "MFG") values
(1, 1004, 'STM32F103C8T6', 'STMicroelectronics'),
(1, 1005, 'STM32F030F4P6', 'STMicroelectronics'),
(1, 1006, 'MKL25Z128VLK4', 'NXP USA Inc.'),
(2, 1002, 'LM358N', 'Texas Instruments');
insert into "PopularSearches" ("ProductID", "PartNo", "MFG", "CreateTime") values
(1001, 'LM358DR', 'Texas Instruments', now()),
(1004, 'STM32F103C8T6', 'STMicroelectronics', now()),
(1009, '1N4007', 'onsemi', now());
insert into "RegionProduct" ("ProductID", "PartNo", "MFG") values
(1001, 'LM358DR', 'Texas Instruments'),
(1005, 'STM32F030F4P6', 'STMicroelectronics'),
(1008, 'BSS138', 'onsemi'),
(1010, 'GRM188R71H104KA93D', 'Murata Electronics');
