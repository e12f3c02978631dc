namespace Ekonomi {

    partial class Form1 {

        private void SetAllTabIndexes() {

            int x = 0;

            #region Kund

            x = SetTabIndex(this.comboBoxCustomerCompany, x);
            x = SetTabIndex(this.comboBoxCustomerNumber, x);
            x = SetTabIndex(this.comboBoxCustomerOrganisationNumber, x);
            x = SetTabIndex(this.comboBoxCustomerName, x);
            x = SetTabIndex(this.buttonCustomerSearchCustomer, x);
            x = SetTabIndex(this.textBoxCustomerAddress1, x);
            x = SetTabIndex(this.textBoxCustomerAddress2, x);
            x = SetTabIndex(this.textBoxCustomerZipCode, x);
            x = SetTabIndex(this.comboBoxCustomerCity, x);
            x = SetTabIndex(this.comboBoxCustomerCountry, x);
            x = SetTabIndex(this.textBoxCustomerPhone, x);
            x = SetTabIndex(this.textBoxCustomerFax, x);
            x = SetTabIndex(this.textBoxCustomerWeb, x);
            x = SetTabIndex(this.textBoxCustomerEmail, x);
            x = SetTabIndex(this.comboBoxCustomerCampaign, x);
            x = SetTabIndex(this.checkBoxCustomerInactive, x);
            x = SetTabIndex(this.checkBoxCustomerIgnore, x);
            x = SetTabIndex(this.checkBoxBillRemindIgnore, x);
            x = SetTabIndex(this.checkBoxPrintIgnore, x);
            x = SetTabIndex(this.checkBoxPrintFileIgnore, x);

            #region KundSav

            int y = 0;
            y = SetTabIndex(this.checkBoxCustomerBillSameAddress, y);
            y = SetTabIndex(this.textBoxCustomerBillName, y);
            y = SetTabIndex(this.textBoxCustomerBillAddress1, y);
            y = SetTabIndex(this.textBoxCustomerBillAddress2, y);
            y = SetTabIndex(this.textBoxCustomerBillZipCode, y);
            y = SetTabIndex(this.comboBoxCustomerBillCity, y);
            y = SetTabIndex(this.comboBoxCustomerBillCountry, y);
            y = SetTabIndex(this.comboBoxCustomerTerms, y);
            y = SetTabIndex(this.comboBoxCustomerDeliveryTerms, y);
            y = SetTabIndex(this.comboBoxCustomerPrice, y);
            y = SetTabIndex(this.comboBoxCustomerYourReference, y);
            y = SetTabIndex(this.comboBoxCustomerOurReference, y);
            y = SetTabIndex(this.comboBoxCustomerInterest, y);
            y = SetTabIndex(this.checkBoxCustomerBillScheme, y);
            y = SetTabIndex(this.comboBoxCustomerBillIntervall, y);
            y = SetTabIndex(this.dateTimePickerCustomerBillDate, y);
            y = SetTabIndex(this.checkBoxCustomerFee, y);
            y = SetTabIndex(this.comboBoxCustomerFee, y);
            y = SetTabIndex(this.checkBoxCustomerBillFee, y);
            y = SetTabIndex(this.comboBoxCustomerBillFee, y);
            y = SetTabIndex(this.checkBoxCustomerLateFee, y);
            y = SetTabIndex(this.comboBoxCustomerLateFee, y);
            y = SetTabIndex(this.checkBoxCustomerNoVat, y);
            #endregion KundSav

            x = SetTabIndex(this.groupBoxCustomerBill, x);

            #region KundKnapp
            x = SetTabIndex(this.buttonScript1, x);
            x = SetTabIndex(this.buttonCustomerBillCreate, x);
            x = SetTabIndex(this.buttonCustomerSaveNew, x);
            x = SetTabIndex(this.buttonScript2, x);
            x = SetTabIndex(this.buttonCustomerBill, x);
            x = SetTabIndex(this.buttonCustomerSaveChanges, x);
            x = SetTabIndex(this.buttonScript3, x);
            x = SetTabIndex(this.buttonCustomerService, x);
            x = SetTabIndex(this.buttonCustomerClear, x);
            x = SetTabIndex(this.buttonScript4, x);
            x = SetTabIndex(this.buttonCustomerDocument, x);
            x = SetTabIndex(this.buttonCustomerDelete, x);
            x = SetTabIndex(this.buttonCustomerNote, x);
            x = SetTabIndex(this.buttonCustomerTemplate2, x);
            #endregion KundKnapp

            x = SetTabIndex(this.comboBoxCustomerSearch, x);
            x = SetTabIndex(this.buttonCustomerSearch, x);
            x = SetTabIndex(this.tabControlCustomerExpanded, x);

            #region KundLista
            int z = 0;
            z = SetTabIndex(this.listViewYourReference, z);
            z = SetTabIndex(this.textBoxYourReferenceName, z);
            z = SetTabIndex(this.comboBoxYourReferenceTitle, z);
            z = SetTabIndex(this.textBoxYourReferencePhone, z);
            z = SetTabIndex(this.textBoxYourReferenceEmail, z);
            z = SetTabIndex(this.textBoxYourReferenceOther, z);
            z = SetTabIndex(this.buttonYourReferenceSaveNew, z);
            z = SetTabIndex(this.buttonYourReferenceSaveChanges, z);
            z = SetTabIndex(this.buttonYourReferenceDelete, z);
            z = SetTabIndex(this.buttonYourReferenceClear, z);
            #endregion KundLista

            #region KundLig
            int aa = 0;
            aa = SetTabIndex(this.listViewTicket, aa);
            aa = SetTabIndex(this.dateTimePickerTicketDate, aa);
            aa = SetTabIndex(this.textBoxTicketNumber, aa);
            aa = SetTabIndex(this.comboBoxTicketTitle, aa);
            aa = SetTabIndex(this.comboBoxTicketYourReference, aa);
            aa = SetTabIndex(this.checkBoxTicketFinalised, aa);
            aa = SetTabIndex(this.dateTimePickerTicketFinalised, aa);
            aa = SetTabIndex(this.buttonCustomerTicketNew, aa);
            aa = SetTabIndex(this.buttonTicketSaveNew, aa);
            aa = SetTabIndex(this.buttonTicketSaveChanges, aa);
            aa = SetTabIndex(this.buttonTicketClear, aa);
            aa = SetTabIndex(this.buttonTicketDelete, aa);
            #endregion KundLig

            #endregion Kund

            #region KundB

            int r = 0;

            r = SetTabIndex(this.groupBoxCustomerList, r);
            r = SetTabIndex(this.groupBoxCustomerSearch, r);
            r = SetTabIndex(this.listViewCustomerList, r);

            int s = 0;
            s = SetTabIndex(this.buttonCustomerListClear, s);
            s = SetTabIndex(this.buttonCustomerListSelect, s);

            int v = 0;
            v = SetTabIndex(this.checkBoxCustomerSearchCreated, v);
            v = SetTabIndex(this.dateTimePickerCustomerSearchCreatedFrom, v);
            v = SetTabIndex(this.dateTimePickerCustomerSearchCreatedTo, v);
            v = SetTabIndex(this.checkBoxCustomerSearchModified, v);
            v = SetTabIndex(this.dateTimePickerCustomerSearchModifiedFrom, v);
            v = SetTabIndex(this.dateTimePickerCustomerSearchModifiedTo, v);
            v = SetTabIndex(this.checkBoxCustomerSearchName, v);
            v = SetTabIndex(this.comboBoxCustomerSearchNameFrom, v);
            v = SetTabIndex(this.comboBoxCustomerSearchNameTo, v);
            v = SetTabIndex(this.checkBoxCustomerSearchNumber, v);
            v = SetTabIndex(this.textBoxCustomerSearchNumberFrom, v);
            v = SetTabIndex(this.textBoxCustomerSearchNumberTo, v);
            v = SetTabIndex(this.checkBoxCustomerSearchInactive, v);
            v = SetTabIndex(this.comboBoxCustomerSearchGroup, v);
            v = SetTabIndex(this.buttonCustomerListSearch, v);

            #endregion KundB

            #region TS
            int u = 0;

            u = SetTabIndex(this.textBoxTemplateServiceNumber, u);
            u = SetTabIndex(this.buttonTemplateServiceSearch, u);
            u = SetTabIndex(this.textBoxTemplateServiceName, u);
            u = SetTabIndex(this.comboBoxTemplateServiceUnit, u);
            u = SetTabIndex(this.comboBoxTemplateServiceCurrency, u);
            u = SetTabIndex(this.comboBoxTemplateServiceVat, u);
            u = SetTabIndex(this.textBoxTemplateServiceDescription, u);
            u = SetTabIndex(this.comboBoxTemplateServiceSupplier, u);
            u = SetTabIndex(this.comboBoxTemplateServiceAccountPrice, u);
            u = SetTabIndex(this.comboBoxTemplateServiceAccountVat, u);
            u = SetTabIndex(this.groupBoxTemplateServicePrice, u);
            u = SetTabIndex(this.buttonTemplateServiceSaveNew, u);
            u = SetTabIndex(this.buttonTemplateServiceSaveChanges, u);
            u = SetTabIndex(this.buttonTemplateServiceDelete, u);
            u = SetTabIndex(this.buttonTemplateServiceClear, u);
            u = SetTabIndex(this.buttonOrderServiceStock, u);
            u = SetTabIndex(this.listViewTemplateService, u);

            #region TS2

            int w = 1;
            w = SetTabIndex(this.textBoxTemplateServicePrice1, w);
            w = SetTabIndex(this.textBoxTemplateServicePrice2, w);
            w = SetTabIndex(this.textBoxTemplateServicePrice3, w);
            w = SetTabIndex(this.textBoxTemplateServicePrice4, w);
            w = SetTabIndex(this.textBoxTemplateServicePrice5, w);
            #endregion TS2

            #endregion TS

            #region TA
            w = SetTabIndex(this.textBoxTemplateAgreementNumber, w);
            w = SetTabIndex(this.buttonTemplateAgreementSearch, w);
            w = SetTabIndex(this.textBoxTemplateAgreementName, w);
            w = SetTabIndex(this.comboBoxTemplateAgreementUnit, w);
            w = SetTabIndex(this.comboBoxTemplateAgreementCurrency, w);
            w = SetTabIndex(this.comboBoxTemplateAgreementVat, w);
            w = SetTabIndex(this.textBoxTemplateAgreementDescription, w);
            w = SetTabIndex(this.comboBoxTemplateAgreementLength, w);
            w = SetTabIndex(this.comboBoxTemplateAgreementBillIntervall, w);
            w = SetTabIndex(this.comboBoxTemplateAgreementCancelTime, w);
            w = SetTabIndex(this.checkBoxTemplateAgreementRenew, w);
            w = SetTabIndex(this.checkBoxTemplateAgreementUpdatePrice, w);
            w = SetTabIndex(this.comboBoxTemplateAgreementAccountPrice, w);
            w = SetTabIndex(this.comboBoxTemplateAgreementAccountVat, w);
            w = SetTabIndex(this.groupBoxTemplateAgreementPrice, w);
            w = SetTabIndex(this.buttonTemplateAgreementSaveNew, w);
            w = SetTabIndex(this.buttonTemplateAgreementSaveChanges, w);
            w = SetTabIndex(this.buttonTemplateAgreementDelete, w);
            w = SetTabIndex(this.buttonTemplateAgreementClear, w);
            w = SetTabIndex(this.listViewTemplateAgreement, w);

            #region TA2
            int q = 0;
            q = SetTabIndex(this.textBoxTemplateAgreementMonthlyPrice1, q);
            q = SetTabIndex(this.textBoxTemplateAgreementMonthlyPrice2, q);
            q = SetTabIndex(this.textBoxTemplateAgreementMonthlyPrice3, q);
            q = SetTabIndex(this.textBoxTemplateAgreementMonthlyPrice4, q);
            q = SetTabIndex(this.textBoxTemplateAgreementMonthlyPrice5, q);
            q = SetTabIndex(this.textBoxTemplateAgreementPeriodPrice1, q);
            q = SetTabIndex(this.textBoxTemplateAgreementPeriodPrice2, q);
            q = SetTabIndex(this.textBoxTemplateAgreementPeriodPrice3, q);
            q = SetTabIndex(this.textBoxTemplateAgreementPeriodPrice4, q);
            q = SetTabIndex(this.textBoxTemplateAgreementPeriodPrice5, q);
            q = SetTabIndex(this.textBoxTemplateAgreementPrice1, q);
            q = SetTabIndex(this.textBoxTemplateAgreementPrice2, q);
            q = SetTabIndex(this.textBoxTemplateAgreementPrice3, q);
            q = SetTabIndex(this.textBoxTemplateAgreementPrice4, q);
            q = SetTabIndex(this.textBoxTemplateAgreementPrice5, q);
            #endregion TA2

            #endregion TA

            #region TF

            q = SetTabIndex(this.textBoxTemplateFeeNumber, q);
            q = SetTabIndex(this.buttonTemplateFeeSearch, q);
            q = SetTabIndex(this.textBoxTemplateFeeName, q);
            q = SetTabIndex(this.textBoxTemplateFeePrice, q);
            q = SetTabIndex(this.comboBoxTemplateFeeCurrency, q);
            q = SetTabIndex(this.comboBoxTemplateFeeVat, q);
            q = SetTabIndex(this.textBoxTemplateFeeDescription, q);
            q = SetTabIndex(this.checkBoxTemplateFeeBill, q);
            q = SetTabIndex(this.checkBoxTemplateFeeInterest, q);
            q = SetTabIndex(this.comboBoxTemplateFeeAccountPrice, q);
            q = SetTabIndex(this.comboBoxTemplateFeeAccountVat, q);
            q = SetTabIndex(this.buttonTemplateFeeSaveNew, q);
            q = SetTabIndex(this.buttonTemplateFeeSaveChanges, q);
            q = SetTabIndex(this.buttonTemplateFeeDelete, q);
            q = SetTabIndex(this.buttonTemplateFeeClear, q);
            q = SetTabIndex(this.listViewTemplateFee, q);

            #endregion TF

            #region BE

            int t = 0;

            t = SetTabIndex(this.groupBoxOrderServiceOrder, t);
            t = SetTabIndex(this.groupBoxOrderServiceCustomer, t);
            t = SetTabIndex(this.groupBoxOrderService, t);
            t = SetTabIndex(this.groupBoxOrderServiceBillMonitor, t);
            t = SetTabIndex(this.buttonOrderServiceAdd, t);
            t = SetTabIndex(this.buttonOrderServiceChange, t);
            t = SetTabIndex(this.buttonOrderServiceDelete, t);
            t = SetTabIndex(this.buttonOrderServiceClear, t);
            t = SetTabIndex(this.buttonOrderServiceNote, t);
            t = SetTabIndex(this.buttonOrderServiceOffer, t);
            t = SetTabIndex(this.buttonOrderServiceCopy, t);
            t = SetTabIndex(this.splitContainer9, t);

            #region BestOrder
            x = SetTabIndex(this.textBoxOrderServiceOrderNumber, 0);
            x = SetTabIndex(this.dateTimePickerOrderServiceOrderDate, x);
            x = 0;
            x = SetTabIndex(this.comboBoxOrderServiceCustomerNumber, x);
            x = SetTabIndex(this.comboBoxOrderServiceOrganisationNumber, x);
            x = SetTabIndex(this.comboBoxOrderServiceCustomerName, x);
            x = SetTabIndex(this.comboBoxOrderServiceYourReference, x);
            x = SetTabIndex(this.buttonOrderServiceSearchCustomer, x);
            x = 0;
            x = SetTabIndex(this.comboBoxOrderServiceNumber, x);
            x = SetTabIndex(this.buttonOrderServiceTemplateSearch, x);
            x = SetTabIndex(this.comboBoxOrderServiceName, x);
            x = SetTabIndex(this.comboBoxOrderServiceAmount, x);
            x = SetTabIndex(this.comboBoxOrderServiceOurReference, x);
            x = SetTabIndex(this.comboBoxOrderServiceCampaign, x);
            x = SetTabIndex(this.comboBoxOrderServiceSupplier, x);
            x = SetTabIndex(this.textBoxOrderServiceReference, x);
            x = SetTabIndex(this.textBoxOrderServiceDescription, x);
            x = SetTabIndex(this.textBoxOrderServicePrice, x);
            x = SetTabIndex(this.textBoxOrderServiceTotalPrice, x);
            x = SetTabIndex(this.comboBoxOrderServiceDiscount, x);
            x = 0;
            x = SetTabIndex(this.dateTimePickerOrderServiceBillDate, x);
            x = SetTabIndex(this.checkBoxOrderServiceBilled, x);
            x = SetTabIndex(this.checkBoxOrderServiceTerminated, x);
            x = SetTabIndex(this.buttonOrderServiceBill, x);
            #endregion BestOrder

            #region BestSok

            x = 0;

            #region BestOrderSokDatum
            y = SetTabIndex(this.checkBoxOrderServiceSearchDate, x);
            y = SetTabIndex(this.dateTimePickerOrderServiceDateFrom, y);
            y = SetTabIndex(this.dateTimePickerOrderServiceDateTo, y);
            #endregion BestOrderSokDatum

            #region BestOrderSokKund
            y = SetTabIndex(this.checkBoxOrderServiceSearchCustomer, y);
            #endregion BestOrderSokKund

            #region BestOrderSokProd
            y = SetTabIndex(this.checkBoxOrderServiceSearchProduct, y);
            #endregion BestOrderSokProd

            #region BestOrderSokAnnat
            y = SetTabIndex(this.buttonOrderServiceAdvancedSearch, y);
            #endregion BestOrderSokAnnat

            y = SetTabIndex(this.buttonOrderServiceSearch, y);
            #endregion BestSok

            #region BestLista
            y = SetTabIndex(this.groupBoxTemplateServiceSearch, 0);
            y = SetTabIndex(this.listViewOrderService, y);
            #endregion BestLista

            #endregion BE

            #region Avt
            t = 0;

            t = SetTabIndex(this.groupBoxOrderAgreementOrder, t);
            t = SetTabIndex(this.groupBoxOrderAgreementCustomer, t);
            t = SetTabIndex(this.groupBoxOrderAgreement, t);
            t = SetTabIndex(this.groupBoxOrderAgreementBill, t);
            t = SetTabIndex(this.buttonOrderAgreementAdd, t);
            t = SetTabIndex(this.buttonOrderAgreementSaveChange, t);
            t = SetTabIndex(this.buttonOrderAgreementDelete, t);
            t = SetTabIndex(this.buttonOrderAgreementClear, t);
            t = SetTabIndex(this.buttonOrderAgreementNote, t);
            t = SetTabIndex(this.buttonOrderAgreementOffer, t);
            t = SetTabIndex(this.buttonOrderAgreementCopy, t);
            t = SetTabIndex(this.splitContainer8, t);

            #region AvtOrder
            x = 0;

            x = SetTabIndex(this.textBoxOrderAgreementOrderNumber, x);
            x = SetTabIndex(this.dateTimePickerOrderAgreementOrderDate, x);
            x = SetTabIndex(this.dateTimePickerOrderAgreementBillStartDate, x);
            x = SetTabIndex(this.dateTimePickerOrderAgreementStartDate, x);

            x = 0;
            x = SetTabIndex(this.comboBoxOrderAgreementCustomerNumber, x);
            x = SetTabIndex(this.comboBoxOrderAgreementOrganisationNumber, x);
            x = SetTabIndex(this.comboBoxOrderAgreementCustomerName, x);
            x = SetTabIndex(this.comboBoxOrderAgreementYourReference, x);
            x = SetTabIndex(this.buttonOrderAgreementSearchCustomer, x);

            u = SetTabIndex(this.buttonOrderAgreementDateChange, 0);
            u = SetTabIndex(this.comboBoxOrderAgreementNumber, u);
            u = SetTabIndex(this.buttonOrderAgreementSearchTemplate, u);
            u = SetTabIndex(this.comboBoxOrderAgreementName, u);
            u = SetTabIndex(this.comboBoxOrderAgreementAmount, u);
            u = SetTabIndex(this.comboBoxOrderAgreementOurReference, u);
            u = SetTabIndex(this.comboBoxOrderAgreementLength, u);
            u = SetTabIndex(this.comboBoxOrderAgreementBillIntervall, u);
            u = SetTabIndex(this.comboBoxOrderAgreementCancelTime, u);
            u = SetTabIndex(this.comboBoxOrderAgreementCampaign, u);
            u = SetTabIndex(this.comboBoxOrderAgreementSupplier, u);
            u = SetTabIndex(this.textBoxOrderAgreementReference, u);
            u = SetTabIndex(this.textBoxOrderAgreementDescription, u);
            u = SetTabIndex(this.textBoxOrderAgreementMonthlyPrice, u);
            u = SetTabIndex(this.textBoxOrderAgreementPrice, u);
            u = SetTabIndex(this.comboBoxOrderAgreementDiscount, u);
            u = SetTabIndex(this.checkBoxOrderAgreementRenew, u);
            u = SetTabIndex(this.checkBoxOrderAgreementUpdatePrice, u);

            v = SetTabIndex(this.buttonOrderAgreementBillDateChange, 0);
            v = SetTabIndex(this.checkBoxOrderAgreementAllMonths, v);
            v = SetTabIndex(this.checkBoxOrderAgreementJan, v);
            v = SetTabIndex(this.checkBoxOrderAgreementFeb, v);
            v = SetTabIndex(this.checkBoxOrderAgreementMar, v);
            v = SetTabIndex(this.checkBoxOrderAgreementApr, v);
            v = SetTabIndex(this.checkBoxOrderAgreementMay, v);
            v = SetTabIndex(this.checkBoxOrderAgreementJun, v);
            v = SetTabIndex(this.checkBoxOrderAgreementJul, v);
            v = SetTabIndex(this.checkBoxOrderAgreementAug, v);
            v = SetTabIndex(this.checkBoxOrderAgreementSep, v);
            v = SetTabIndex(this.checkBoxOrderAgreementOct, v);
            v = SetTabIndex(this.checkBoxOrderAgreementNov, v);
            v = SetTabIndex(this.checkBoxOrderAgreementDec, v);

            x = SetTabIndex(this.checkBoxOrderAgreementCanceled, 0);
            x = SetTabIndex(this.dateTimePickerOrderAgreementCanceledDate, x);
            x = SetTabIndex(this.buttonOrderAgreementInfo, x);
            x = SetTabIndex(this.checkBoxOrderAgreementTerminated, x);
            x = SetTabIndex(this.checkBoxOrderAgreementKeepBilling, x);
            x = SetTabIndex(this.buttonOrderAgreementBills, x);
            #endregion AvtOrder

            v = SetTabIndex(this.checkBoxOrderAgreementSearchDate, 0);
            v = SetTabIndex(this.dateTimePickerOrderAgreementDateFrom, v);
            v = SetTabIndex(this.dateTimePickerOrderAgreementDateTo, v);

            v = SetTabIndex(this.checkBoxOrderAgreementSearchCustomer, v);
            v = SetTabIndex(this.checkBoxOrderAgreementSearchProduct, v);
            v = SetTabIndex(this.buttonOrderAgreementAdvancedSearch, v);
            v = SetTabIndex(this.buttonOrderAgreementSearch, v);

            q = SetTabIndex(this.groupBoxOrderAgreementSearch, 0);
            q = SetTabIndex(this.listViewOrderAgreement, q);

            #endregion Avt

            #region BA

            t = 0;

            t = SetTabIndex(this.groupBoxOrderFeeOrder, t);
            t = SetTabIndex(this.groupBoxOrderFeeCustomer, t);
            t = SetTabIndex(this.groupBoxOrderFee, t);
            t = SetTabIndex(this.groupBoxOrderFeeFollowUp, t);
            t = SetTabIndex(this.buttonOrderFeeSaveNew, 0);
            t = SetTabIndex(this.buttonOrderFeeSaveChanges, t);
            t = SetTabIndex(this.buttonOrderFeeDelete, t);
            t = SetTabIndex(this.buttonOrderFeeClear, t);
            t = SetTabIndex(this.buttonOrderFeeNote, t);
            t = SetTabIndex(this.splitContainer7, t);

            #region BAOrder
            x = 0;
            x = SetTabIndex(this.dateTimePickerOrderFeeOrderDate, x);
            x = 0;
            x = SetTabIndex(this.comboBoxOrderFeeCustomerNumber, x);
            x = SetTabIndex(this.comboBoxOrderFeeOrganisationNumber, x);
            x = SetTabIndex(this.comboBoxOrderFeeCustomerName, x);
            x = SetTabIndex(this.buttonOrderFeeSearchCustomer, x);
            x = 0;
            x = SetTabIndex(this.comboBoxOrderFeeNumber, x);
            x = SetTabIndex(this.buttonOrderFeeSearchTemplate, x);
            x = SetTabIndex(this.comboBoxOrderFeeName, x);
            x = SetTabIndex(this.textBoxOrderFeeDescription, x);
            x = SetTabIndex(this.checkBoxOrderFeeBill, x);
            x = SetTabIndex(this.checkBoxOrderFeeInterest, x);
            x = SetTabIndex(this.textBoxOrderFeePrice, x);
            x = 0;
            x = SetTabIndex(this.dateTimePickerOrderFeeBillDate, x);
            x = SetTabIndex(this.checkBoxOrderFeeBilled, x);
            x = SetTabIndex(this.checkBoxOrderFeeTerminated, x);
            x = SetTabIndex(this.buttonOrderFeeBill, x);
            #endregion BAOrder

            #region BASok

            x = 0;


            y = SetTabIndex(this.checkBoxOrderFeeSearchDate, x);
            y = SetTabIndex(this.dateTimePickerOrderFeeDateFrom, y);
            y = SetTabIndex(this.dateTimePickerOrderFeeDateTo, y);

            y = SetTabIndex(this.checkBoxOrderFeeSearchCustomer, y);

            y = SetTabIndex(this.checkBoxOrderFeeSearchFee, y);

            y = SetTabIndex(this.buttonOrderFeeAdvancedSearch, y);
            y = SetTabIndex(this.buttonOrderFeeSearch, y);
            #endregion BASok

            y = SetTabIndex(this.groupBoxOrderFeeSearch, 0);
            y = SetTabIndex(this.listViewOrderFee, y);

            #endregion BA
        }

        private int SetTabIndex(System.Windows.Forms.Control control, int index) {
            control.TabIndex = index;
            return index + 1;
        }
    }
}
