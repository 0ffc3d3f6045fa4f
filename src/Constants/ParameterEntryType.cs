/*
 * Distinguishes plain parameters, parameter groups and StruturedParameter entries by numeric
 * value.
 */
namespace ObriVan.Constants
{
    public enum ParameterEntryType
    {
        Parameter = 0,

        ParameterGroup = 1,

        StruturedParameter = 2,
    }
}
