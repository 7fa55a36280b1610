using System.Net.Http;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace BELRIVEL.WebApi.Tests;

/// <summary>One start of the real program (Program.Main) shared by all tests, against the services that .ci/run starts.</summary>
public class ApiFixture : WebApplicationFactory<Program>
{
	public HttpClient Client() => CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
}

[CollectionDefinition("api")]
public class ApiCollection : ICollectionFixture<ApiFixture> { }
