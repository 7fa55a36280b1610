/*
 * A configuration value, keyed by code and language, with an integer data type.
 */
namespace Valrelio.Entity
{
    public class ConfigOutputDto
    {
        public string ConfigCode { get; set; }
        public string Language { get; set; }
        public string ConfigValue { get; set; }
        public int DataType { get; set; }
    }
}
