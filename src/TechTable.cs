/*
 * Names the columns of a per-technology table with a single scenario column, so each measure
 * appears once rather than in [ref], [cap] and dif forms. Description attributes give the header
 * text where it differs from the member name, and most measures are followed by a matching unit
 * member. Members number implicitly from 0 in declaration order, so inserting or moving a member
 * changes the value of every later one.
 */
using System.ComponentModel;
namespace Gartetia
{
    internal enum TechTable
    {
        no,
        scenario,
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
        [Description("input price")]
        inputPrice,
        [Description("input price (unit)")]
        inputPriceUnit,
        [Description("non-energy cost")]
        nonEnergyCost,
        [Description("non-energy cost (unit)")]
        nonEnergyCostUnit,
        [Description("output price")]
        outputPrice,
        [Description("output price (unit)")]
        outputPriceUnit,
        [Description("input quantity")]
        inputQuantity,
        [Description("input quantity (unit)")]
        inputQuantityUnit,
        [Description("output quantity")]
        outputQuantity,
        [Description("output quantity (unit)")]
        outputQuantityUnit,
        /// <summary>
        /// shareweight and share have neither a Description nor a unit member, so their names are
        /// their only text.
        /// </summary>
        shareweight,
        share,
        [Description("levelized capital cost")]
        levelizedCapitalCost,
        [Description("levelized capital cost (unit)")]
        levelizedCapitalCostUnit,
        [Description("levelized OM var cost")]
        levelizedOMVarCost,
        [Description("levelized OM var cost (unit)")]
        levelizedOMVarCostUnit,
        [Description("levelized OM Fixed cost")]
        levelizedOMFixedCost,
        [Description("levelized OM Fixed cost (unit)")]
        levelizedOMFixedCostUnit,
        /// <summary>
        /// Emissions come as input, output and total, each followed by its own unit member.
        /// </summary>
        [Description("input emissions")]
        inputEmissions,
        [Description("input emissions (unit)")]
        inputEmissionsUnit,
        [Description("output emissions")]
        outputEmissions,
        [Description("output emissions(unit)")]
        outputEmissionsUnit,
        [Description("total emissions")]
        totalEmissions,
        [Description("total emissions (unit)")]
        totalEmissionsUnit,
    }
}
