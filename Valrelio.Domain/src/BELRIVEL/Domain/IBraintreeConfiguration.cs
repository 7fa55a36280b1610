/*
 * Contract for building or fetching a Braintree gateway and reading configuration settings by
 * name.
 */
using Braintree;
using Microsoft.Extensions.Configuration;
using TALVARIO.Util;

namespace BELRIVEL.Domain
{
    public interface IBraintreeConfiguration
    {
        IBraintreeGateway CreateGateway();

        string GetConfigurationSetting(string setting);

        IBraintreeGateway GetGateway();
    }
}
