/*
 * Checks the catalogue endpoints against seeded rows and the stub catalogue service: category
 * navigation and pages, brands, modules, the home page and search. Get builds a fresh client for
 * each call and adds the Currency and Language headers only when asked, so every request starts
 * from the server's defaults. Part and Prices pick one product by part number and read its
 * quantity grades. The pricing tests compare those grades with values worked out by hand from base
 * prices, grade factors and exchange rates. One test rewrites a Category row and restores it in
 * finally, because every test in the collection shares one database.
 */
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BELRIVEL.WebApi.Tests;

/// <summary>Categories, brands, modules, home page and search, over the base data's catalogue section and stubs/catalogue.</summary>
[Collection("api")]
public class CatalogueTests(ApiFixture api)
{
    /// <summary>
    /// A new client per call keeps one request's headers off the next. With no Currency header the
    /// prices come out in USD, as the pricing tests below show.
    /// </summary>
    async Task<JToken> Get(string url, string currency = null, string language = null)
    {
        var client = api.Client();
        if (currency != null) client.DefaultRequestHeaders.Add("Currency", currency);
        if (language != null) client.DefaultRequestHeaders.Add("Language", language);
        return await ApiFixture.Json(await client.GetAsync(url));
    }

    /// <summary>
    /// Single() throws unless exactly one product in the list has the part number.
    /// </summary>
    static JToken Part(JToken list, string partNo) => list.Single(p => (string)p["partNo"] == partNo);

    /// <summary>
    /// Reads the given field from each quantity grade, in server order. price is the marked-up
    /// value and oPrice the base it came from.
    /// </summary>
    static decimal[] Prices(JToken product, string field = "price") => product["gradsList"].Select(g => (decimal)g[field]).ToArray();

    [Fact]
    public async Task Navigation_menus_choose_the_list_by_location()
    {
        var header = await Get("/api/Category/Navigation");
        // The header navigation holds only the top-level categories 1 to 3, each with its children
        // nested.
        Assert.Equal(new[] { 1, 2, 3 }, header.Select(c => (int)c["categoryID"]));
        var ics = header[0];
        Assert.Equal("/category/integrated-circuits-ics", (string)ics["linkUrl"]);
        Assert.Equal(new[] { 11, 12, 13 }, ics["childList"].Select(c => (int)c["categoryID"]));
        Assert.Equal("/category/integrated-circuits-ics/embedded-microcontrollers", (string)ics["childList"][0]["linkUrl"]);
        // GetCategoryList must serialize to exactly the same JSON as the header navigation.
        Assert.Equal(header.ToString(), (await Get("/api/Category/GetCategoryList")).ToString());

        var banner = await Get("/api/Category/NavigationForBanner");
        // The banner list leaves out category 3 and carries icon paths, but each entry still has
        // all of its children.
        Assert.Equal(new[] { 1, 2 }, banner.Select(c => (int)c["categoryID"]));
        Assert.Equal("icon/ics.png", (string)banner[0]["iconPath"]);
        Assert.Equal(3, banner[0]["childList"].Count());
    }

    [Fact]
    public async Task Category_page_shows_children_makers_products_faq_and_articles()
    {
        var page = await Get("/api/Category/GetParentCategory?CustomName=integrated-circuits-ics");
        // The local row's description is used while the category has one; the catalogue's own text
        // appears in the check below.
        Assert.Equal("Microcontrollers, op amps and voltage regulators from leading makers.", (string)page["category"]["description"]);
        Assert.Equal(new[] { "embedded-microcontrollers", "linear-amplifiers-instrumentation-op-amps", "pmic-voltage-regulators-linear" }, page["category"]["childList"].Select(c => (string)c["customName"]));
        // The makers must come in exactly this sequence.
        Assert.Equal(new[] { "Texas Instruments", "STMicroelectronics", "NXP USA Inc." }, page["mfgList"].Select(m => (string)m["mfgName"]));
        Assert.Equal("mfg/ti.png", (string)page["mfgList"][0]["image"]);
        Assert.Equal(new[] { "LM358DR", "STM32F103C8T6" }, page["popularProductList"].Select(p => (string)p["partNo"]));
        Assert.Equal(0.18m, (decimal)page["popularProductList"][0]["orderPrice"]);
        Assert.Equal("Are all ICs RoHS compliant?", (string)page["categoryFAQList"].Single()["question"]);
        Assert.Equal("Discrete Semiconductor Products", (string)page["relateCategoryList"].Single()["categoryName"]);
        Assert.Equal("/blog/choosing-a-buck-converter", (string)page["articleList"].Single()["linkUrl"]);

        // a catalogue category with no local row yet keeps the catalogue's description and has no articles
        ApiFixture.Scalar("update \"Category\" set \"ID\" = -2, \"CategoryName\" = @p0 where \"ID\" = 2", "Not yet local");
        // The update above moves the local row to ID -2 and renames it, which leaves catalogue
        // category 2 without a matching local row.
        try
        {
            var discretes = await Get("/api/Category/GetParentCategory?CustomName=discrete-semiconductor-products");
            // With no local row, the description comes from the catalogue service and no articles
            // are linked.
            Assert.Equal("Transistors and diodes.", (string)discretes["category"]["description"]);
            Assert.Empty(discretes["articleList"]);
        }
        finally
        {
            // Puts back ID 2 and the base name so later tests in the shared database see the
            // seeded row.
            ApiFixture.Scalar("update \"Category\" set \"ID\" = 2, \"CategoryName\" = @p0 where \"ID\" = -2", "Discrete Semiconductor Products");
        }
    }

    [Fact]
    public async Task Category_page_redirects_unknown_legacy_and_single_child_names_and_filters_by_maker()
    {
        // An unknown name answers with a redirect address in the body, not with an HTTP redirect.
        Assert.Equal("/category", (string)(await Get("/api/Category/GetParentCategory?CustomName=no-such-category"))["redirectUrl"]);
        // A legacy name resolves to the canonical category address.
        Assert.Equal("/category/discrete-semiconductor-products", (string)(await Get("/api/Category/GetParentCategory?CustomName=discretes"))["redirectUrl"]);
        // A category with a single child sends the reader straight to that child's page.
        Assert.Equal("/category/capacitors/ceramic-capacitors", (string)(await Get("/api/Category/GetParentCategory?CustomName=capacitors"))["redirectUrl"]);
        // With no CustomName at all, the answer is a real 404 status.
        Assert.Equal(HttpStatusCode.NotFound, (await api.Client().GetAsync("/api/Category/GetParentCategory")).StatusCode);

        // MFGID narrows the page to one maker. goodsCount counts only that maker's goods, and only
        // the children holding them are listed.
        var ti = await Get("/api/Category/GetParentCategory?CustomName=integrated-circuits-ics&MFGID=101");
        Assert.Equal(3, (int)ti["category"]["goodsCount"]);
        // The child links carry the filter as mfgids, plural, unlike the old-link redirect, which
        // uses mfgid.
        Assert.Equal(new[] { "/category/integrated-circuits-ics/linear-amplifiers-instrumentation-op-amps?mfgids=101", "/category/integrated-circuits-ics/pmic-voltage-regulators-linear?mfgids=101" },
            ti["category"]["childList"].Select(c => (string)c["linkUrl"]));
        // The popular product list is null when a maker filter is set.
        Assert.Null(ti["popularProductList"]);
        // a maker with a single child category goes straight to that child, filter kept
        Assert.Equal("/category/integrated-circuits-ics/embedded-microcontrollers?mfgids=102", (string)(await Get("/api/Category/GetParentCategory?CustomName=integrated-circuits-ics&MFGID=102"))["redirectUrl"]);
    }

    [Fact]
    public async Task Old_category_link_redirects_by_its_old_id()
    {
        // The old GUID category ID maps to today's address, and the maker filter is kept as mfgid.
        Assert.Equal("/category/integrated-circuits-ics?mfgid=101", (string)(await Get("/api/Category/GetParentCategory_Old?CategoryID=5a000000-0000-0000-0000-000000000001&MFGID=101"))["redirectUrl"]);
        Assert.Equal(HttpStatusCode.NotFound, (await api.Client().GetAsync("/api/Category/GetParentCategory_Old?CategoryID=5a000000-0000-0000-0000-0000000000ff")).StatusCode);
        // A missing CategoryID gives 400, while an unknown one gives 404.
        Assert.Equal(HttpStatusCode.BadRequest, (await api.Client().GetAsync("/api/Category/GetParentCategory_Old")).StatusCode);
    }

    [Fact]
    public async Task Brand_navigation_lists_the_navigation_brands_with_their_categories()
    {
        var nav = await Get("/api/Manufacturer/GetNavigation");
        // Only the brands marked for navigation appear, in this order. Each brand lists the
        // categories it has products in.
        Assert.Equal(new[] { "STMicroelectronics", "Texas Instruments" }, nav.Select(m => (string)m["mfgName"]));
        Assert.Equal("/category/integrated-circuits-ics?mfgid=101", (string)nav[1]["categoryList"].Single()["linkUrl"]);
    }

    [Fact]
    public async Task Brand_list_has_every_catalogue_brand()
    {
        var list = await Get("/api/Manufacturer/GetManufacturerList");
        // All six catalogue brands come in ID order. index is the brand's initial and goodsCount
        // its product count, 3 for the first brand.
        Assert.Equal(new[] { 101, 102, 103, 104, 105, 106 }, list.Select(m => (int)m["mfgID"]));
        Assert.Equal("T", (string)list[0]["index"]);
        Assert.Equal(3, (int)list[0]["goodsCount"]);
    }

    [Fact]
    public async Task Brands_group_by_upper_case_initial_in_first_seen_order()
    {
        var groups = await Get("/api/Manufacturer/GetAllManufacturerGroupByIndex");
        // Groups follow the first appearance of each initial in the brand list, not the alphabet.
        // T comes first because the list starts with Texas Instruments.
        Assert.Equal(new[] { "T", "S", "N", "O", "M", "F" }, groups.Select(g => (string)g["index"]));
        var o = groups.Single(g => (string)g["index"] == "O");
        // onsemi begins with a lower-case letter yet lands in group O, so initials are upper-cased
        // before grouping.
        Assert.Equal("onsemi", (string)o["mfgList"].Single()["mfgName"]);
        // In every group, mfgCount must equal the length of that group's own mfgList.
        Assert.All(groups, g => Assert.Equal((int)g["mfgCount"], g["mfgList"].Count()));
    }

    [Fact]
    public async Task Brand_page_shows_the_brand_its_categories_and_description()
    {
        var ti = await Get("/api/Manufacturer/GetManufacturer?customName=texas-instruments");
        Assert.Equal(101, (int)ti["mfgID"]);
        Assert.Equal("https://www.ti.com", (string)ti["webSite"]);
        Assert.Equal("Texas Instruments: op amps, regulators and more, in stock.", (string)ti["description"]);
        // mfgUrl is the brand page address built from the brand's customName.
        Assert.Equal("/manufacturer/texas-instruments", (string)ti["mfgUrl"]);
        var ics = ti["categoryList"].Single();
        Assert.Equal("/category/integrated-circuits-ics?mfgid=101", (string)ics["linkUrl"]);
        // Only the children of ICs that hold this brand's goods are listed, so category 11 is
        // absent.
        Assert.Equal(new[] { 12, 13 }, ics["childList"].Select(c => (int)c["categoryID"]));
    }

    [Fact]
    public async Task Brand_page_redirects_unknown_and_renamed_brands()
    {
        var unknown = await Get("/api/Manufacturer/GetManufacturer?customName=no-such-brand");
        // An unknown brand gets a temporary (302) redirect to the brand index.
        Assert.Equal("/manufacturer", (string)unknown["redirect"]["url"]);
        Assert.Equal(302, (int)unknown["redirect"]["type"]);
        var renamed = await Get("/api/Manufacturer/GetManufacturer?customName=freescale");
        // A renamed brand gets a permanent (301) redirect to its current name.
        Assert.Equal("/manufacturer/nxp-usa-inc", (string)renamed["redirect"]["url"]);
        Assert.Equal(301, (int)renamed["redirect"]["type"]);
        var merged = await Get("/api/Manufacturer/GetManufacturer?customName=freescale-semiconductor");
        Assert.Equal("NXP USA Inc.", (string)merged["mfgName"]);
        // A merged name serves the target brand's data directly but keeps the requested
        // customName.
        Assert.Equal("freescale-semiconductor", (string)merged["customName"]);
        // No customName at all gives a real 404.
        Assert.Equal(HttpStatusCode.NotFound, (await api.Client().GetAsync("/api/Manufacturer/GetManufacturer")).StatusCode);
    }

    [Fact]
    public async Task Old_brand_link_gives_the_standard_name()
    {
        // The old numeric brand ID maps to today's customName.
        Assert.Equal("texas-instruments", (string)(await Get("/api/Manufacturer/GetManufacturer_Old?mfgid=1"))["customName"]);
        Assert.Equal(HttpStatusCode.NotFound, (await api.Client().GetAsync("/api/Manufacturer/GetManufacturer_Old?mfgid=99")).StatusCode);
        // An unknown old ID gives 404; a missing one gives 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await api.Client().GetAsync("/api/Manufacturer/GetManufacturer_Old")).StatusCode);
    }

    [Fact]
    public async Task Module_list_shows_enabled_modules_in_the_request_language()
    {
        // Single() requires exactly one enabled module in the list.
        var module = (await Get("/api/Module/GetModuleListVO"))["moduleList"].Single();
        Assert.Equal("32-bit microcontrollers", (string)module["title"]);
        // Product order inside the module is not fixed, so the part numbers are sorted before
        // comparing.
        Assert.Equal(new[] { "MKL25Z128VLK4", "STM32F030F4P6", "STM32F103C8T6" }, module["productList"].Select(p => (string)p["partNo"]).OrderBy(p => p));
        Assert.Equal(2.73m, (decimal)Part(module["productList"], "STM32F103C8T6")["orderPrice"]);
        // The Language header selects the module's other stored title.
        Assert.Equal("Microcontrollers", (string)(await Get("/api/Module/GetModuleListVO", language: "Chinese"))["moduleList"].Single()["title"]);
    }

    [Fact]
    public async Task Module_detail_shows_the_module_and_its_first_product_page()
    {
        var detail = await Get("/api/Module/GetModuleDetailVO?moduleId=1");
        Assert.Equal("ARM Cortex-M parts from ST and NXP.", (string)detail["module"]["description"]);
        Assert.Equal(3, (int)detail["productPageList"]["pager"]["recordCount"]);
        var unknown = await Get("/api/Module/GetModuleDetailVO?moduleId=999");
        // An unknown module is not an error: it gives a null module and an empty product list.
        Assert.Null(unknown["module"]);
        Assert.Empty(unknown["productPageList"]["productList"]);
    }

    [Fact]
    public async Task Module_products_are_priced_by_formula_band_and_quantity_grade()
    {
        var page = await Get("/api/Module/GetModuleProductVO?ModuleID=1");
        // Without a Size, a product page holds 20 items.
        Assert.Equal(20, (int)page["pager"]["pageSize"]);
        var list = page["productList"];
        // 1 USD and more: grades x1.3 / x1.2 / x1.1; under 1 USD: x1.5 / x1.3 / x1.2
        var f103 = Part(list, "STM32F103C8T6");
        // Each base price is multiplied by its grade factor: 2.1 x 1.3 = 2.73, 1.89 x 1.2 = 2.268
        // and 1.68 x 1.1 = 1.848.
        Assert.Equal(new[] { 2.73m, 2.268m, 1.848m }, Prices(f103));
        Assert.Equal(new[] { 2.1m, 1.89m, 1.68m }, Prices(f103, "oPrice"));
        // lowestPrice is the last grade, which is also the cheapest.
        Assert.Equal(1.848m, (decimal)f103["lowestPrice"]);
        Assert.Equal(1, (int)f103["orderQty"]);
        Assert.Equal(2.73m, (decimal)f103["orderPrice"]);
        // With an order quantity of 1, the item amount equals the order price, which is the first
        // grade's price.
        Assert.Equal(2.73m, (decimal)f103["itemAmount"]);
        // This part is priced under 1 USD, so its grades use the factors 1.5, 1.3 and 1.2.
        Assert.Equal(new[] { 0.9m, 0.702m, 0.576m }, Prices(Part(list, "STM32F030F4P6")));

        // a disabled price record has no grades: no price, and no stock to order
        var disabled = Part((await Get("/api/Module/GetModuleProductVO?ModuleID=2"))["productList"], "LM358N");
        Assert.Empty(disabled["gradsList"]);
        Assert.Equal(0m, (decimal)disabled["orderPrice"]);
        // With no grades, both the order price and the order quantity fall to 0.
        Assert.Equal(0, (int)disabled["orderQty"]);
    }

    [Fact]
    public async Task Prices_follow_the_request_currency_by_exchange_rate()
    {
        // rates against CNY: USD 7.1, EUR 7.7
        var f103 = Part((await Get("/api/Module/GetModuleProductVO?ModuleID=1", currency: "EUR"))["productList"], "STM32F103C8T6");
        // USD prices become EUR through 7.1 / 7.7 and appear to five places. For example, 2.73 x
        // 7.1 / 7.7 = 2.517272… gives 2.51727, and 1.848 x 7.1 / 7.7 = 1.704 exactly.
        Assert.Equal(new[] { 2.51727m, 2.09127m, 1.704m }, Prices(f103));
        // The base price is converted too: 2.1 x 7.1 / 7.7 = 1.936363… gives 1.93636.
        Assert.Equal(1.93636m, Prices(f103, "oPrice")[0]);
        Assert.Equal(2.51727m, (decimal)f103["orderPrice"]);

        var unknown = await Get("/api/Module/GetModuleProductVO?ModuleID=1", currency: "XYZ");
        // An unknown currency gives a warn answer whose message names the currency, with no
        // prices.
        Assert.Equal("warn", (string)unknown["state"]);
        Assert.Contains("XYZ", (string)unknown["message"]);
    }

    [Fact]
    public async Task Home_page_gathers_popular_categories_brands_products_and_region_lists()
    {
        var home = await Get("/api/Home/GetHomeModel");
        var popular = home["popularCategoryList"];
        Assert.Equal(new[] { "Integrated Circuits (ICs)", "Capacitors" }, popular.Select(c => (string)c["categoryName"]).OrderByDescending(n => n.StartsWith("I")));
        var ics = popular.Single(c => (int)c["categoryID"] == 1);
        Assert.Equal(new[] { "LM317T", "LM358DR", "STM32F103C8T6" }, ics["productList"].Select(p => (string)p["partNo"]).OrderBy(p => p));
        Assert.Equal(0.675m, (decimal)Part(ics["productList"], "LM317T")["orderPrice"]);
        Assert.Equal(new[] { "Texas Instruments", "STMicroelectronics", "Murata Electronics" }, home["mfgList"].Select(m => (string)m["mfgName"]));
        Assert.Equal(new[] { "2N7002", "LM358DR", "STM32F103C8T6" }, home["featuredProductList"].Select(p => (string)p["partNo"]).OrderBy(p => p));
        Assert.Equal(new[] { "GRM188R71H104KA93D", "LM317T", "STM32F103C8T6" }, home["hotSalesProductList"].Select(p => (string)p["partNo"]).OrderBy(p => p));
        // The European search list holds four entries, while the Asian list is empty.
        Assert.Equal(4, home["europeSearchList"].Count());
        // A product address joins the maker's name run together, the part number in lower case and
        // the product ID.
        Assert.Contains("/productdetail/texasinstruments-lm358dr-1001", home["europeSearchList"].Select(p => (string)p["productUrl"]));
        Assert.Empty(home["asiaSearchList"]);
    }

    [Fact]
    public async Task Autocomplete_needs_three_characters()
    {
        // Matches are by prefix and come in this fixed order, which is not sorted by part number.
        Assert.Equal(new[] { "LM358DR", "LM358N", "LM317T" }, (await Get("/api/Home/Autocomplete?keyword=LM3"))["partNoList"].Select(p => (string)p));
        Assert.Empty((await Get("/api/Home/Autocomplete?keyword=ZZZ"))["partNoList"]);
        // Fewer than three characters give a null list, whereas three characters with no match
        // give an empty one.
        Assert.Null((await Get("/api/Home/Autocomplete?keyword=LM"))["partNoList"]);
        // The keyword is trimmed first, so padding with spaces does not lift LM to the
        // three-character minimum.
        Assert.Null((await Get("/api/Home/Autocomplete?keyword=%20LM%20"))["partNoList"]);
    }

    [Fact]
    public async Task Popular_searches_link_to_their_products()
    {
        var list = await Get("/api/Home/GetPopularSearchesParts");
        // The links are sorted before comparing, so only their set is checked, not their order.
        Assert.Equal(new[] { "/productdetail/onsemi-1n4007-1009", "/productdetail/stmicroelectronics-stm32f103c8t6-1004", "/productdetail/texasinstruments-lm358dr-1001" },
            list.Select(p => (string)p["linkUrl"]).OrderBy(u => u));
    }

    [Fact]
    public async Task Featured_parts_come_from_the_product_index()
    {
        var list = await Get("/api/Home/GetFeaturedProductParts");
        // The IDs are sorted before comparing, so only which products appear is checked.
        Assert.Equal(new[] { 1001, 1004, 1007 }, list.Select(p => (int)p["productID"]).OrderBy(i => i));
        Assert.Equal("8-SOIC", (string)Part(list, "LM358DR")["package"]);
    }

    [Fact]
    public async Task Maps_are_read_from_the_content_root()
    {
        // Reads the default entry of the maps the server loads from its content root.
        Assert.Equal("http://127.0.0.1:5000", (string)(await Get("/api/Home/GetMaps"))["default"]);
    }
}
