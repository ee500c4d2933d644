/*
 * Names the columns of a table whose measures mostly come in four forms: a [ref] value, a [cap]
 * value, a dif value and a unit. The Description attribute holds the header text wherever it
 * differs from the member name. Members take implicit integer values from 0 in declaration order,
 * so no is 0, and inserting or moving a member changes the value of every later one.
 */
using System.ComponentModel;

namespace Gartetia
{
    internal enum MaccTable
    {
        no,
        /// <summary>
        /// A member with no cap or dif prefix stands for the [ref] form, here and for each later
        /// measure.
        /// </summary>
        [Description("[ref]scenario")]
        refScenario,
        [Description("[cap]scenario")]
        capScenario,
        /// <summary>
        /// Members from keyword to output carry no [ref] or [cap] split, and those without an
        /// attribute have no header text beyond their name.
        /// </summary>
        keyword,
        [Description("16branch keyword")]
        branchKeyword,
        [Description("ketep keyword")]
        ketepKeyword,
        [Description("mbo keyword")]
        mboKeyword,
        sector,
        subsector,
        tech,
        input,
        output,
        [Description("[ref]output price")]
        outputPrice,
        [Description("[cap]output price")]
        capOutputPrice,
        [Description("dif output price")]
        difOutputPrice,
        [Description("output price (unit)")]
        outputPriceUnit,
        [Description("[ref]input quantity")]
        inputQuantity,
        [Description("[cap]input quantity")]
        capInputQuantity,
        [Description("dif input quantity")]
        difInputQuantity,
        [Description("input quantity (unit)")]
        inputQuantityUnit,
        [Description("[ref]output quantity")]
        outputQuantity,
        [Description("[cap]output quantity")]
        capOutputQuantity,
        [Description("dif output quantity")]
        difOutputQuantity,
        [Description("output quantity (unit)")]
        outputQuantityUnit,
        [Description("[ref]avoided output emissions")]
        avoidedOutputEmissions,
        [Description("[cap]avoided output emissions")]
        capAvoidedOutputEmissions,
        [Description("dif avoided output emissions")]
        difAvoidedOutputEmissions,
        [Description("avoided  output emissions (unit)")]
        avoidedOutputEmissionsUnit,
        [Description("[ref]total emissions")]
        totalEmissions,
        [Description("[cap]total emissions")]
        capTotalEmissions,
        [Description("dif total emissions")]
        difTotalEmissions,
        [Description("total emissions (unit)")]
        totalEmissionsUnit,
        /// <summary>
        /// The [ref] and [cap] carbon cost headers sit on members named techCostPerEmis, while the
        /// dif and unit headers sit on members named for marginal carbon cost, so these four are
        /// grouped by their Description text, not their names.
        /// </summary>
        [Description("[ref]carbon cost")]
        techCostPerEmis,
        [Description("[cap]carbon cost")]
        capTechCostPerEmis,
        [Description("dif carbon cost")]
        difMarginalCarbonCost,
        [Description("carbon cost (unit)")]
        marginalCarbonCostUnit,
        /// <summary>
        /// From here on the members leave the four-form pattern: emission has only [ref] and [cap]
        /// forms, and the rest are single columns whose units, where given, sit inside the header
        /// text.
        /// </summary>
        [Description("[ref]emission(MtC)")]
        emission,
        [Description("[cap]emission(MtC)")]
        capEmission,
        [Description("abatement(TC)")]
        abatement,
        [Description("MAC(1990$/TC)")]
        mac,
        [Description("TAC (Million UDS)")]
        totalAbatementCost,
        [Description("carbon coef")]
        carbonCoef,
    }
}
