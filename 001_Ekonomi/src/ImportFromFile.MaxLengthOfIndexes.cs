/*
 * Clamps the form's column-index fields against an upper bound. Any index strictly greater than
 * the bound becomes -1 and every other value is left as it is. A single helper makes the
 * comparison, and one method applies it to each field in turn. The fields are plain instance
 * state, so the result is whatever they held before the call, filtered once by the bound.
 */
using System.Windows.Forms;
using System.Security.Cryptography;

namespace Ekonomi {
	public partial class ImportFromFile : Form {
		/// <summary>
		/// Returns -1 only when value is strictly greater than maxValue, so a value equal to the
		/// bound survives. With maxValue 5, an input of 7 gives -1, 5 gives 5 and 0 gives 0.
		/// Negative inputs are never compared against a lower limit, so -1 stays -1 and -3 also
		/// comes back unchanged.
		/// </summary>
		private int ResetIfExceedsMaxValue(int value, int maxValue) => value > maxValue ? -1 : value;

		/// <summary>
		/// Runs the helper over each index field with the same bound and writes the result back
		/// into that field. Each assignment reads and writes only its own field, so their order has
		/// no effect. Repeating the call with the same bound changes nothing further. A later call
		/// with a smaller bound resets more fields, but a larger bound never restores a field
		/// already set to -1.
		/// </summary>
		private void EnsureMaxLengthOfIndexes(int maxValue) {
			// With maxValue 3, an indexImport of 4 becomes -1 here, while an indexDontImport of 3
			// on the next line is kept because the comparison is strict.
			indexImport = ResetIfExceedsMaxValue(indexImport, maxValue);
			indexDontImport = ResetIfExceedsMaxValue(indexDontImport, maxValue);
			indexCustomerNumber = ResetIfExceedsMaxValue(indexCustomerNumber, maxValue);
			// The customer-related indexes use the same rule as the rest, with no per-field bound
			// and no check that two fields point at the same column. Duplicates that pass the
			// bound are both kept.
			indexCustomerOrganisationNumber = ResetIfExceedsMaxValue(indexCustomerOrganisationNumber, maxValue);
			indexCustomerName = ResetIfExceedsMaxValue(indexCustomerName, maxValue);
			indexCustomerAddress1 = ResetIfExceedsMaxValue(indexCustomerAddress1, maxValue);
			indexCustomerAddress2 = ResetIfExceedsMaxValue(indexCustomerAddress2, maxValue);
			indexCustomerZipCode = ResetIfExceedsMaxValue(indexCustomerZipCode, maxValue);
			indexCustomerCity = ResetIfExceedsMaxValue(indexCustomerCity, maxValue);
			indexCustomerCountry = ResetIfExceedsMaxValue(indexCustomerCountry, maxValue);
			indexCustomerPhone = ResetIfExceedsMaxValue(indexCustomerPhone, maxValue);
			indexCustomerFax = ResetIfExceedsMaxValue(indexCustomerFax, maxValue);
			indexCustomerWeb = ResetIfExceedsMaxValue(indexCustomerWeb, maxValue);
			indexCustomerEmail = ResetIfExceedsMaxValue(indexCustomerEmail, maxValue);
			indexCustomerInterest = ResetIfExceedsMaxValue(indexCustomerInterest, maxValue);
			indexCustomerCampaign = ResetIfExceedsMaxValue(indexCustomerCampaign, maxValue);
			indexCustomerOther = ResetIfExceedsMaxValue(indexCustomerOther, maxValue);
			// The billing-address indexes are checked independently of the plain address indexes
			// above. If one group is reset to -1, the other group's values are not touched.
			indexCustomerBillName = ResetIfExceedsMaxValue(indexCustomerBillName, maxValue);
			indexCustomerBillAddress1 = ResetIfExceedsMaxValue(indexCustomerBillAddress1, maxValue);
			indexCustomerBillAddress2 = ResetIfExceedsMaxValue(indexCustomerBillAddress2, maxValue);
			indexCustomerBillZipCode = ResetIfExceedsMaxValue(indexCustomerBillZipCode, maxValue);
			indexCustomerBillCity = ResetIfExceedsMaxValue(indexCustomerBillCity, maxValue);
			indexCustomerBillCountry = ResetIfExceedsMaxValue(indexCustomerBillCountry, maxValue);
			indexCustomerYourReference = ResetIfExceedsMaxValue(indexCustomerYourReference, maxValue);
			indexCustomerOurReference = ResetIfExceedsMaxValue(indexCustomerOurReference, maxValue);
			indexCustomerCompany = ResetIfExceedsMaxValue(indexCustomerCompany, maxValue);
			// The template indexes start here and share the one maxValue passed in, so every group
			// is judged against the same limit.
			indexTemplateNumber = ResetIfExceedsMaxValue(indexTemplateNumber, maxValue);
			indexTemplateName = ResetIfExceedsMaxValue(indexTemplateName, maxValue);
			indexTemplateCurrency = ResetIfExceedsMaxValue(indexTemplateCurrency, maxValue);
			indexTemplateVatID = ResetIfExceedsMaxValue(indexTemplateVatID, maxValue);
			indexTemplateDescription = ResetIfExceedsMaxValue(indexTemplateDescription, maxValue);
			indexTemplateFeePrice = ResetIfExceedsMaxValue(indexTemplateFeePrice, maxValue);
			indexTemplateServicePrice1 = ResetIfExceedsMaxValue(indexTemplateServicePrice1, maxValue);
			indexTemplateServicePrice2 = ResetIfExceedsMaxValue(indexTemplateServicePrice2, maxValue);
			indexTemplateServicePrice3 = ResetIfExceedsMaxValue(indexTemplateServicePrice3, maxValue);
			indexTemplateServicePrice4 = ResetIfExceedsMaxValue(indexTemplateServicePrice4, maxValue);
			indexTemplateServicePrice5 = ResetIfExceedsMaxValue(indexTemplateServicePrice5, maxValue);
			indexTemplateServiceUnit = ResetIfExceedsMaxValue(indexTemplateServiceUnit, maxValue);
			indexTemplateServiceAgreementBillIntervall = ResetIfExceedsMaxValue(indexTemplateServiceAgreementBillIntervall, maxValue);
			indexTemplateServiceAgreementCancelTime = ResetIfExceedsMaxValue(indexTemplateServiceAgreementCancelTime, maxValue);
			indexTemplateServiceAgreementLength = ResetIfExceedsMaxValue(indexTemplateServiceAgreementLength, maxValue);
			indexTemplateServiceSupplier = ResetIfExceedsMaxValue(indexTemplateServiceSupplier, maxValue);
			indexTemplateServiceOrderPoint = ResetIfExceedsMaxValue(indexTemplateServiceOrderPoint, maxValue);
			indexTemplateServiceValue = ResetIfExceedsMaxValue(indexTemplateServiceValue, maxValue);
			indexTemplateServiceWarehouse = ResetIfExceedsMaxValue(indexTemplateServiceWarehouse, maxValue);
			indexTemplateServiceStockLocation = ResetIfExceedsMaxValue(indexTemplateServiceStockLocation, maxValue);
			// These order lookup indexes are handled exactly like the others. A bound check cannot
			// show whether the column really holds a number, a name or an organisation number.
			indexOrder_TEMPLATEID_FROM_NUMBER = ResetIfExceedsMaxValue(indexOrder_TEMPLATEID_FROM_NUMBER, maxValue);
			indexOrder_TEMPLATEID_FROM_NAME = ResetIfExceedsMaxValue(indexOrder_TEMPLATEID_FROM_NAME, maxValue);
			indexOrder_CUSTOMERID_FROM_NUMBER = ResetIfExceedsMaxValue(indexOrder_CUSTOMERID_FROM_NUMBER, maxValue);
			indexOrder_CUSTOMERID_FROM_NAME = ResetIfExceedsMaxValue(indexOrder_CUSTOMERID_FROM_NAME, maxValue);
			indexOrder_CUSTOMERID_FROM_ORGANISATIONNUMBER = ResetIfExceedsMaxValue(indexOrder_CUSTOMERID_FROM_ORGANISATIONNUMBER, maxValue);
			// A field already at -1 passes through the helper unchanged whatever maxValue is,
			// because -1 can only exceed a bound below -1.
			indexOrderDate = ResetIfExceedsMaxValue(indexOrderDate, maxValue);
			indexOrderOther = ResetIfExceedsMaxValue(indexOrderOther, maxValue);
			indexOrderDescription = ResetIfExceedsMaxValue(indexOrderDescription, maxValue);
			indexOrderPrice = ResetIfExceedsMaxValue(indexOrderPrice, maxValue);
			indexOrderFeeInterest = ResetIfExceedsMaxValue(indexOrderFeeInterest, maxValue);
			indexOrderFeeBillFee = ResetIfExceedsMaxValue(indexOrderFeeBillFee, maxValue);
			indexOrderServiceAgreementDiscount = ResetIfExceedsMaxValue(indexOrderServiceAgreementDiscount, maxValue);
			indexOrderServiceAgreementAmount = ResetIfExceedsMaxValue(indexOrderServiceAgreementAmount, maxValue);
			indexOrderServiceAgreementYourReference = ResetIfExceedsMaxValue(indexOrderServiceAgreementYourReference, maxValue);
			indexOrderServiceAgreementOurReference = ResetIfExceedsMaxValue(indexOrderServiceAgreementOurReference, maxValue);
			indexOrderServiceAgreementBillDate = ResetIfExceedsMaxValue(indexOrderServiceAgreementBillDate, maxValue);
			indexOrderServiceAgreementCampaign = ResetIfExceedsMaxValue(indexOrderServiceAgreementCampaign, maxValue);
			indexOrderServiceAgreementSupplier = ResetIfExceedsMaxValue(indexOrderServiceAgreementSupplier, maxValue);
			indexOrderServiceAgreementAgreementReference = ResetIfExceedsMaxValue(indexOrderServiceAgreementAgreementReference, maxValue);
			indexOrderAgreementLength = ResetIfExceedsMaxValue(indexOrderAgreementLength, maxValue);
			indexOrderAgreementBillIntervall = ResetIfExceedsMaxValue(indexOrderAgreementBillIntervall, maxValue);
			indexOrderAgreementCancelTime = ResetIfExceedsMaxValue(indexOrderAgreementCancelTime, maxValue);
			indexOrderAgreementRenew = ResetIfExceedsMaxValue(indexOrderAgreementRenew, maxValue);
			indexOrderAgreementUpdatePrice = ResetIfExceedsMaxValue(indexOrderAgreementUpdatePrice, maxValue);
			indexOrderAgreementStartDate = ResetIfExceedsMaxValue(indexOrderAgreementStartDate, maxValue);
			// The twelve monthly billing indexes are bounded one by one. Resetting one month
			// leaves its neighbours as they were, so a partial set of months can remain.
			indexOrderAgreementBillJan = ResetIfExceedsMaxValue(indexOrderAgreementBillJan, maxValue);
			indexOrderAgreementBillFeb = ResetIfExceedsMaxValue(indexOrderAgreementBillFeb, maxValue);
			indexOrderAgreementBillMar = ResetIfExceedsMaxValue(indexOrderAgreementBillMar, maxValue);
			indexOrderAgreementBillApr = ResetIfExceedsMaxValue(indexOrderAgreementBillApr, maxValue);
			indexOrderAgreementBillMay = ResetIfExceedsMaxValue(indexOrderAgreementBillMay, maxValue);
			indexOrderAgreementBillJun = ResetIfExceedsMaxValue(indexOrderAgreementBillJun, maxValue);
			indexOrderAgreementBillJul = ResetIfExceedsMaxValue(indexOrderAgreementBillJul, maxValue);
			indexOrderAgreementBillAug = ResetIfExceedsMaxValue(indexOrderAgreementBillAug, maxValue);
			indexOrderAgreementBillSep = ResetIfExceedsMaxValue(indexOrderAgreementBillSep, maxValue);
			indexOrderAgreementBillOct = ResetIfExceedsMaxValue(indexOrderAgreementBillOct, maxValue);
			indexOrderAgreementBillNov = ResetIfExceedsMaxValue(indexOrderAgreementBillNov, maxValue);
			indexOrderAgreementBillDec = ResetIfExceedsMaxValue(indexOrderAgreementBillDec, maxValue);
			indexOrderAgreementKeepBilling = ResetIfExceedsMaxValue(indexOrderAgreementKeepBilling, maxValue);
			// This is the last field reset. After the method returns, no index field checked above
			// holds a value greater than maxValue.
			indexOrderAgreementDaysBeforeBill = ResetIfExceedsMaxValue(indexOrderAgreementDaysBeforeBill, maxValue);
		}
	}
}
