/*
 * Loads the active warehouse's permission row into six boolean flags and routes dotted module keys
 * such as "orderBuy.basket" to modal forms. LoadSettings keeps its result set in the shared
 * dataSet under the "perm" table, while OpenModule first queries the "role" table there and
 * refuses any key whose first segment has no matching role row. Each routed branch builds a form,
 * hands it Conn, shows it with the caller's oParam, disposes it and returns the dialog's
 * ModuleResult. OpenChildModule serves the one key that needs the calling form as a parent.
 * Unknown keys end in a not-found ModuleResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using PluginInterface;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraReports.UI;
using DevExpress.XtraLayout.Utils;

public sealed partial class HomeForm : PluginInterface.FormPlugin {
    /// <summary>
    /// Returns false only when the permission query throws a SqlException, and the flags then keep
    /// whatever values they had before. When the query returns no rows it still returns true and
    /// leaves every flag untouched. Otherwise only the first row is read.
    /// </summary>
    private bool LoadSettings() {
        // The warehouse id is bound as the @warehouseId parameter rather than joined into the
        // command text.
        SqlDataAdapter da = new SqlDataAdapter("exec [sp_stoorderplugin_perm_q] @warehouseId", Conn);
        da.SelectCommand.Parameters.AddWithValue("@warehouseId", DefaultSettings.active_warehouse_id);
        // Dropping the old "perm" table makes Fill build a fresh one, so Rows[0] below is the row
        // just read and not a leftover row that a fill into the existing table would keep
        // alongside or merge with.
        if (dataSet.Tables.IndexOf("perm") >= 0) dataSet.Tables.Remove("perm");
        try {
            da.Fill(dataSet, "perm");
        } catch (SqlException ex) {
            // The error is shown to the user and swallowed here, so the caller learns of the
            // failure only from the false return value.
            MessageBox.Show(this, "Fill Permissisons Error: " + ex.Message);
            return false;
        }

        if (dataSet.Tables["perm"].Rows.Count > 0) {
            DataRow permRow = dataSet.Tables["perm"].Rows[0];
            // Each flag is reset to false first and is overwritten only when the column's value is
            // not contained in NULL. A bit column holding 1 becomes true through
            // Convert.ToBoolean. Each flag takes the column named on its own line, even where the
            // flag and column names differ.
            StockEnabled = false; if(!NULL.Contains(permRow["permShowManualSelect"])) StockEnabled = Convert.ToBoolean(permRow["permShowManualSelect"]);
            PriceEnabled = false; if(!NULL.Contains(permRow["permShowSallcost"])) PriceEnabled = Convert.ToBoolean(permRow["permShowSallcost"]);
            ReclamEnabled = false; if(!NULL.Contains(permRow["permShowBuy"])) ReclamEnabled = Convert.ToBoolean(permRow["permShowBuy"]);
            OfferEnabled = false; if(!NULL.Contains(permRow["permShowColcost"])) OfferEnabled = Convert.ToBoolean(permRow["permShowColcost"]);
            CostEnabled = false; if(!NULL.Contains(permRow["permCreateReclam"])) CostEnabled = Convert.ToBoolean(permRow["permCreateReclam"]);
            ExtraFlag = false;
            // permCreateKey is optional in the result set. Checking Columns.Contains first means a
            // row set without that column leaves ExtraFlag false, whereas reading
            // permRow["permCreateKey"] directly would throw an ArgumentException.
            if (dataSet.Tables["perm"].Columns.Contains("permCreateKey") && !NULL.Contains(permRow["permCreateKey"])) ExtraFlag = Convert.ToBoolean(permRow["permCreateKey"]);
        }

        return true;
    }
    /// <summary>
    /// Dispatches on the first dot-separated segment, then on the second where a module has
    /// sub-forms. Most branches create a new form per call. Every path returns a ModuleResult
    /// except the cost-receipt print path, which returns null.
    /// </summary>
    private ModuleResult OpenModule(string moduleKey, object[] oParam) {
        // String.Split always returns at least one element, even for an empty string, so keyParts[0]
        // is always present. A null moduleKey throws here.
        string[] keyParts = moduleKey.Split('.');
        if (keyParts.Length == 0) return new ModuleResult(ModuleResultType.mrtNotFound);
        // The role lookup uses the first segment lowercased inside a LIKE pattern. For
        // "orderBuy.basket" the text becomes N'sps_%orderbuy%' for the current UserID. Doubling
        // any single quote keeps the segment inside the N'...' literal. The switch below still
        // compares the original casing, so "orderbuy" passes this check yet matches no case.
        FormPlugin.fillQuery12(dataSet, "exec [sp_role_additional_permission] " + UserID + ",N'sps_%" + keyParts[0].ToLower().Replace("'", "''") + "%',1", "role");
        // An empty "role" table stops here, before any form is created, and gives the same
        // not-found result as an unknown key.
        if (dataSet.Tables["role"].Rows.Count == 0) return new ModuleResult(ModuleResultType.mrtNotFound);
        // The report variable is declared outside the switch, and only the "move" print branch
        // assigns it.
        Sto_Move.repBarimtByCost rep;

        // Matching is case-sensitive and exact on each segment. A first segment with no case, or a
        // sub-key that no inner test accepts, reaches a break and falls through to the not-found
        // return at the end.
        switch (keyParts[0]) {
            case "uom":
                com_uom.PMain pCom_uom = new com_uom.PMain();
                pCom_uom.Conn = Conn;
                // The result is stored in a local before Dispose and returned afterwards. Every
                // form branch below follows this same create, set Conn, show, dispose, return
                // order.
                ModuleResult uomResult = pCom_uom.ShowDialog(pCom_uom, oParam);
                pCom_uom.Dispose();
                return uomResult;
            case "cat":
                Sto_Product_Category.PMain pSto_Product_Category = new Sto_Product_Category.PMain();
                pSto_Product_Category.Conn = Conn;
                ModuleResult categoryResult = pSto_Product_Category.ShowDialog(pSto_Product_Category, oParam);
                pSto_Product_Category.Dispose();
                return categoryResult;
            case "ware":
                Com_Warehouse.PMain pCom_Depot = new Com_Warehouse.PMain();
                pCom_Depot.Conn = Conn;
                ModuleResult warehouseResult = pCom_Depot.ShowDialog(pCom_Depot, oParam);
                pCom_Depot.Dispose();
                return warehouseResult;
            case "product":
                // "product" alone opens the main form. "product.taviur" must have exactly two
                // segments, so "product.taviur.x" breaks to not-found.
                if (keyParts.Length == 1) {
                    Sto_Product.PMain pSto_Product = new Sto_Product.PMain();
                    pSto_Product.Conn = Conn;
                    ModuleResult result = pSto_Product.ShowDialog(pSto_Product, oParam);
                    pSto_Product.Dispose();
                    return result;
                }
                if (keyParts.Length == 2 && keyParts[1] == "taviur") {
                    Sto_Product.FTaviur frm_ProductTaviur = new Sto_Product.FTaviur();
                    frm_ProductTaviur.Conn = Conn;
                    // The module's own first segment is passed to SetPermissionVars before the
                    // dialog is shown.
                    frm_ProductTaviur.SetPermissionVars("product");
                    ModuleResult result = frm_ProductTaviur.ShowDialog(frm_ProductTaviur, oParam);
                    frm_ProductTaviur.Dispose();
                    return result;
                }
                break;
            case "part":
                if (keyParts.Length == 1) {
                    Acc_Partner.PMain pAcc_Partner = new Acc_Partner.PMain();
                    pAcc_Partner.Conn = Conn;
                    ModuleResult result = pAcc_Partner.ShowDialog(pAcc_Partner, oParam);
                    pAcc_Partner.Dispose();
                    return result;
                }
                // Only the two-segment "part.manage" is accepted here. Longer keys fall to the
                // break.
                if (keyParts.Length == 2 && keyParts[1] == "manage") {
                    Acc_Partner.FManage frm_ParManage = new Acc_Partner.FManage();
                    frm_ParManage.Conn = Conn;
                    frm_ParManage.SetPermissionVars("part");
                    ModuleResult result = frm_ParManage.ShowDialog(frm_ParManage, oParam);
                    frm_ParManage.Dispose();
                    return result;
                }
                break;
            case "cart":
                tCart.PMain pCart = new tCart.PMain();
                pCart.Conn = Conn;
                ModuleResult cartResult = pCart.ShowDialog(pCart, oParam);
                pCart.Dispose();
                return cartResult;
            case "history":
                if (keyParts.Length == 1) {
                    Sto_Move_History.PMain pMoveHistory = new Sto_Move_History.PMain();
                    pMoveHistory.Conn = Conn;
                    ModuleResult result = pMoveHistory.ShowDialog(pMoveHistory, oParam);
                    pMoveHistory.Dispose();
                    return result;
                }
                // Only the second segment is compared here, so trailing segments are ignored:
                // "history.sto.x" still opens FStoMoveHistory.
                if (keyParts.Length > 1) {
                    if (keyParts[1] == "sto") {
                        Sto_Move_History.FStoMoveHistory fStoMoveHistory = new Sto_Move_History.FStoMoveHistory();
                        fStoMoveHistory.Conn = Conn;
                        ModuleResult result = fStoMoveHistory.ShowDialog(fStoMoveHistory, oParam);
                        fStoMoveHistory.Dispose();
                        return result;
                    }
                    if (keyParts[1] == "pos") {
                        Sto_Move_History.FPosMoveHistory fPosMoveHistory = new Sto_Move_History.FPosMoveHistory();
                        fPosMoveHistory.Conn = Conn;
                        ModuleResult result = fPosMoveHistory.ShowDialog(fPosMoveHistory, oParam);
                        fPosMoveHistory.Dispose();
                        return result;
                    }
                }
                break;
            case "move":
                if (keyParts.Length == 1) {
                    Sto_Move.PMain pMove = new Sto_Move.PMain();
                    pMove.Conn = Conn;
                    ModuleResult result = pMove.ShowDialog(pMove, oParam);
                    pMove.Dispose();
                    return result;
                }
                // "move.manage" and "move.manageLine" open forms through this method. The same
                // ManageLine form is also reachable through OpenChildModule with a parent form
                // attached.
                if (keyParts.Length > 1) {
                    if (keyParts[1] == "manage") {
                        Sto_Move.Manage fMoveManage = new Sto_Move.Manage();
                        fMoveManage.Conn = Conn;
                        ModuleResult result = fMoveManage.ShowDialog(fMoveManage, oParam);
                        fMoveManage.Dispose();
                        return result;
                    }
                    if (keyParts[1] == "manageLine") {
                        Sto_Move.ManageLine fMoveManageLine = new Sto_Move.ManageLine();
                        fMoveManageLine.Conn = Conn;
                        ModuleResult result = fMoveManageLine.ShowDialog(fMoveManageLine, oParam);
                        fMoveManageLine.Dispose();
                        return result;
                    }
                    // The segments after the first are rejoined for comparison. For
                    // "move.print.barimt.cost" the parts are move, print, barimt and cost, and
                    // Join from index 1 with count 3 yields "print.barimt.cost".
                    if (string.Join(".", keyParts, 1, keyParts.Length - 1) == "print.barimt.cost") {
                        rep = new Sto_Move.repBarimtByCost();
                        // full_id is set from the first parameter only when oParam has at least
                        // one element. Otherwise the report keeps its default full_id.
                        if (oParam != null && oParam.Length > 0) rep.full_id = oParam[0].ToString();
                        ShowPrint(rep);
                        // This branch hands the report to ShowPrint and returns null instead of a
                        // ModuleResult, so callers must handle a null result for this key.
                        return null;
                    }
                }
                break;
            case "zarlaga":
                if (keyParts.Length == 1) {
                    Sto_Move_Zarlaga.PMain pMove_Zarlaga = new Sto_Move_Zarlaga.PMain();
                    pMove_Zarlaga.Conn = Conn;
                    ModuleResult result = pMove_Zarlaga.ShowDialog(pMove_Zarlaga, oParam);
                    pMove_Zarlaga.Dispose();
                    return result;
                }
                // As with the other "manage" checks below, only keyParts[1] is tested, so extra
                // trailing segments still open the Manage form.
                if (keyParts.Length > 1 && keyParts[1] == "manage") {
                    Sto_Move_Zarlaga.Manage pMove_ZarlagaManage = new Sto_Move_Zarlaga.Manage();
                    pMove_ZarlagaManage.Conn = Conn;
                    ModuleResult result = pMove_ZarlagaManage.ShowDialog(pMove_ZarlagaManage, oParam);
                    pMove_ZarlagaManage.Dispose();
                    return result;
                }
                break;
            case "butsaalt":
                if (keyParts.Length == 1) {
                    Sto_Move_Butsaalt.PMain pMove_Butsaalt = new Sto_Move_Butsaalt.PMain();
                    pMove_Butsaalt.Conn = Conn;
                    ModuleResult result = pMove_Butsaalt.ShowDialog(pMove_Butsaalt, oParam);
                    pMove_Butsaalt.Dispose();
                    return result;
                }
                if (keyParts.Length > 1 && keyParts[1] == "manage") {
                    Sto_Move_Butsaalt.Manage pMove_ButsaaltManage = new Sto_Move_Butsaalt.Manage();
                    pMove_ButsaaltManage.Conn = Conn;
                    ModuleResult result = pMove_ButsaaltManage.ShowDialog(pMove_ButsaaltManage, oParam);
                    pMove_ButsaaltManage.Dispose();
                    return result;
                }
                break;
            case "dotood":
                if (keyParts.Length == 1) {
                    Sto_Move_Dotood.PMain pMove_Dotood = new Sto_Move_Dotood.PMain();
                    pMove_Dotood.Conn = Conn;
                    ModuleResult result = pMove_Dotood.ShowDialog(pMove_Dotood, oParam);
                    pMove_Dotood.Dispose();
                    return result;
                }
                if (keyParts.Length > 1 && keyParts[1] == "manage") {
                    Sto_Move_Dotood.Manage pMove_DotoodManage = new Sto_Move_Dotood.Manage();
                    pMove_DotoodManage.Conn = Conn;
                    ModuleResult result = pMove_DotoodManage.ShowDialog(pMove_DotoodManage, oParam);
                    pMove_DotoodManage.Dispose();
                    return result;
                }
                break;
            case "solio":
                if (keyParts.Length == 1) {
                    Sto_Move_Solio.PMain pMove_Solio = new Sto_Move_Solio.PMain();
                    pMove_Solio.Conn = Conn;
                    ModuleResult result = pMove_Solio.ShowDialog(pMove_Solio, oParam);
                    pMove_Solio.Dispose();
                    return result;
                }
                if (keyParts.Length > 1 && keyParts[1] == "manage") {
                    Sto_Move_Solio.FManage pFManage = new Sto_Move_Solio.FManage();
                    pFManage.Conn = Conn;
                    ModuleResult result = pFManage.ShowDialog(pFManage, oParam);
                    pFManage.Dispose();
                    return result;
                }
                break;
            case "posmove":
                if (keyParts.Length == 1) {
                    Pos_Move.PMain pPos_Move = new Pos_Move.PMain();
                    pPos_Move.Conn = Conn;
                    ModuleResult result = pPos_Move.ShowDialog(pPos_Move, oParam);
                    pPos_Move.Dispose();
                    return result;
                }
                if (keyParts.Length > 1 && keyParts[1] == "manage") {
                    Pos_Move.Manage pMove_Manage = new Pos_Move.Manage();
                    pMove_Manage.Conn = Conn;
                    ModuleResult result = pMove_Manage.ShowDialog(pMove_Manage, oParam);
                    pMove_Manage.Dispose();
                    return result;
                }
                break;
            case "posbutsaalt":
                if (keyParts.Length == 1) {
                    Pos_Move_Butsaalt.PMain pMove_Butsaalt = new Pos_Move_Butsaalt.PMain();
                    pMove_Butsaalt.Conn = Conn;
                    ModuleResult result = pMove_Butsaalt.ShowDialog(pMove_Butsaalt, oParam);
                    pMove_Butsaalt.Dispose();
                    return result;
                }
                if (keyParts.Length > 1 && keyParts[1] == "manage") {
                    Pos_Move_Butsaalt.Manage pMove_ButsaaltManage = new Pos_Move_Butsaalt.Manage();
                    pMove_ButsaaltManage.Conn = Conn;
                    ModuleResult result = pMove_ButsaaltManage.ShowDialog(pMove_ButsaaltManage, oParam);
                    pMove_ButsaaltManage.Dispose();
                    return result;
                }
                break;
            case "pos":
                tPosMachine.PMain pPosMachine = new tPosMachine.PMain();
                pPosMachine.Conn = Conn;
                ModuleResult posMachineResult = pPosMachine.ShowDialog(pPosMachine, oParam);
                pPosMachine.Dispose();
                return posMachineResult;
            case "jor":
                if (keyParts.Length == 1) {
                    FTulult.PMain pTulult = new FTulult.PMain();
                    pTulult.Conn = Conn;
                    ModuleResult result = pTulult.ShowDialog(pTulult, oParam);
                    pTulult.Dispose();
                    return result;
                }
                // The sub-key must be exactly "pos.machine" after the first segment, so "jor.pos"
                // alone is not-found.
                if (keyParts.Length > 1 && string.Join(".", keyParts, 1, keyParts.Length - 1) == "pos.machine") {
                    FTulult.FChoosePosMachine frm_PosMachine = new FTulult.FChoosePosMachine();
                    frm_PosMachine.Conn = Conn;
                    ModuleResult result = frm_PosMachine.ShowDialog(frm_PosMachine, oParam);
                    frm_PosMachine.Dispose();
                    return result;
                }
                break;
            case "priceAvg":
                Sto_Refresh_Cost.PMain pSto_Refresh_Cost = new Sto_Refresh_Cost.PMain();
                pSto_Refresh_Cost.Conn = Conn;
                ModuleResult costRefreshResult = pSto_Refresh_Cost.ShowDialog(pSto_Refresh_Cost, oParam);
                pSto_Refresh_Cost.Dispose();
                return costRefreshResult;
            case "orderBuy":
                if (keyParts.Length == 1) {
                    // The form lives in the buyMainForm field while its dialog runs. The field is
                    // cleared after Dispose, so the next call builds a new form unless something
                    // else has set the field in the meantime.
                    if (buyMainForm == null) buyMainForm = new Sto_Order_Buy.PMain();
                    buyMainForm.Conn = Conn;
                    ModuleResult result = buyMainForm.ShowDialog(buyMainForm, oParam);
                    buyMainForm.Dispose();
                    buyMainForm = null;
                    return result;
                }
                if (keyParts.Length > 1) {
                    if (keyParts[1] == "basket") {
                        Sto_Order_Buy.FBasket basketForm = new Sto_Order_Buy.FBasket();
                        basketForm.Conn = Conn;
                        ModuleResult result = basketForm.ShowDialog(basketForm, oParam);
                        basketForm.Dispose();
                        return result;
                    }
                    if (keyParts[1] == "confirm") {
                        Sto_Order_Buy.FConfirmOrder frm_OrderConfirmB = new Sto_Order_Buy.FConfirmOrder();
                        frm_OrderConfirmB.Conn = Conn;
                        ModuleResult result = frm_OrderConfirmB.ShowDialog(frm_OrderConfirmB, oParam);
                        frm_OrderConfirmB.Dispose();
                        return result;
                    }
                    // "msreclam" and "reclam" open the same FOneReclam type. Only "msreclam" keeps
                    // the instance in the buyReclaimForm field during the dialog, and it clears
                    // the field afterwards.
                    if (keyParts[1] == "msreclam") {
                        if (buyReclaimForm == null) buyReclaimForm = new Sto_Order_Buy.FOneReclam();
                        buyReclaimForm.Conn = Conn;
                        ModuleResult result = buyReclaimForm.ShowDialog(buyReclaimForm, oParam);
                        buyReclaimForm.Dispose();
                        buyReclaimForm = null;
                        return result;
                    }
                    if (keyParts[1] == "reclam") {
                        Sto_Order_Buy.FOneReclam reclamForm = new Sto_Order_Buy.FOneReclam();
                        reclamForm.Conn = Conn;
                        ModuleResult result = reclamForm.ShowDialog(reclamForm, oParam);
                        reclamForm.Dispose();
                        return result;
                    }
                }
                break;
            case "orderSell":
                if (keyParts.Length == 1) {
                    Sto_Order_Sell.PMain pOrderS = new Sto_Order_Sell.PMain();
                    pOrderS.Conn = Conn;
                    ModuleResult result = pOrderS.ShowDialog(pOrderS, oParam);
                    pOrderS.Dispose();
                    return result;
                }
                // This guards the keyParts[1] reads below. The single-segment case has already
                // returned above.
                if (keyParts.Length <= 1) break;
                if (keyParts[1] == "manage") {
                    Sto_Order_Sell.Manage frm_OrderManageS = new Sto_Order_Sell.Manage();
                    frm_OrderManageS.Conn = Conn;
                    ModuleResult result = frm_OrderManageS.ShowDialog(frm_OrderManageS, oParam);
                    frm_OrderManageS.Dispose();
                    return result;
                }
                if (keyParts[1] == "payment") {
                    Sto_Order_Sell.FPayment frm_Payment = new Sto_Order_Sell.FPayment();
                    frm_Payment.Conn = Conn;
                    ModuleResult result = frm_Payment.ShowDialog(frm_Payment, oParam);
                    frm_Payment.Dispose();
                    return result;
                }
                if (keyParts[1] == "choosemark") {
                    Sto_Order_Sell.FSetBuyerProduct choosemarkForm = new Sto_Order_Sell.FSetBuyerProduct();
                    choosemarkForm.Conn = Conn;
                    ModuleResult result = choosemarkForm.ShowDialog(choosemarkForm, oParam);
                    choosemarkForm.Dispose();
                    return result;
                }
                if (keyParts[1] == "supply") {
                    Sto_Order_Sell.FSupply frm_SellOrderSupply = new Sto_Order_Sell.FSupply();
                    frm_SellOrderSupply.Conn = Conn;
                    ModuleResult result = frm_SellOrderSupply.ShowDialog(frm_SellOrderSupply, oParam);
                    frm_SellOrderSupply.Dispose();
                    return result;
                }
                break;
            case "sentorder":
                if (keyParts.Length == 1) {
                    Sto_Order_Sent.PMain pOrderSent = new Sto_Order_Sent.PMain();
                    pOrderSent.Conn = Conn;
                    ModuleResult result = pOrderSent.ShowDialog(pOrderSent, oParam);
                    pOrderSent.Dispose();
                    return result;
                }
                // This is the same guard as in the "orderSell" case, so the second-segment tests
                // only run on keys with two or more segments.
                if (keyParts.Length <= 1) break;
                if (keyParts[1] == "manage") {
                    Sto_Order_Sent.Manage pManageSent = new Sto_Order_Sent.Manage();
                    pManageSent.Conn = Conn;
                    ModuleResult result = pManageSent.ShowDialog(pManageSent, oParam);
                    pManageSent.Dispose();
                    return result;
                }
                if (keyParts[1] == "createmove") {
                    Sto_Order_Sent.FCreateStoMove frm_SentCreateMove = new Sto_Order_Sent.FCreateStoMove();
                    frm_SentCreateMove.Conn = Conn;
                    ModuleResult result = frm_SentCreateMove.ShowDialog(frm_SentCreateMove, oParam);
                    frm_SentCreateMove.Dispose();
                    return result;
                }
                break;
            case "tulbentuser":
                if (keyParts.Length == 1) {
                    tSal_Sett_User_Bonus.PMain pSal_Sett = new tSal_Sett_User_Bonus.PMain();
                    pSal_Sett.Conn = Conn;
                    ModuleResult result = pSal_Sett.ShowDialog(pSal_Sett, oParam);
                    pSal_Sett.Dispose();
                    return result;
                }
                if (keyParts.Length > 1 && keyParts[1] == "manage") {
                    tSal_Sett_User_Bonus.FManage pSal_Sett_Manage = new tSal_Sett_User_Bonus.FManage();
                    pSal_Sett_Manage.Conn = Conn;
                    ModuleResult result = pSal_Sett_Manage.ShowDialog(pSal_Sett_Manage, oParam);
                    pSal_Sett_Manage.Dispose();
                    return result;
                }
                break;
            case "journalder":
                if (keyParts.Length == 1) {
                    Journal_Jor.PMain pJournal_Main = new Journal_Jor.PMain();
                    pJournal_Main.Conn = Conn;
                    ModuleResult result = pJournal_Main.ShowDialog(pJournal_Main, oParam);
                    pJournal_Main.Dispose();
                    return result;
                }
                if (keyParts.Length > 1 && keyParts[1] == "manage") {
                    Journal_Jor.FManage pJournal_Manage = new Journal_Jor.FManage();
                    pJournal_Manage.Conn = Conn;
                    ModuleResult result = pJournal_Manage.ShowDialog(pJournal_Manage, oParam);
                    pJournal_Manage.Dispose();
                    return result;
                }
                break;
            case "settingphone":
                if (keyParts.Length == 1) {
                    com_settings_phoneapp.PMain pSet_Phone = new com_settings_phoneapp.PMain();
                    pSet_Phone.Conn = Conn;
                    ModuleResult result = pSet_Phone.ShowDialog(pSet_Phone, oParam);
                    pSet_Phone.Dispose();
                    return result;
                }
                if (keyParts.Length > 1 && keyParts[1] == "manage") {
                    com_settings_phoneapp.FManage pSet_PhoneManage = new com_settings_phoneapp.FManage();
                    pSet_PhoneManage.Conn = Conn;
                    ModuleResult result = pSet_PhoneManage.ShowDialog(pSet_PhoneManage, oParam);
                    pSet_PhoneManage.Dispose();
                    return result;
                }
                break;
            case "offerSell":
                if (keyParts.Length == 1) {
                    // The offerDialog field is handled the same way as buyMainForm. Only the bare
                    // "offerSell" key is routed, and any sub-key gives not-found.
                    if (offerDialog == null) offerDialog = new Sto_Order_Offer.PMain();
                    offerDialog.Conn = Conn;
                    ModuleResult result = offerDialog.ShowDialog(offerDialog, oParam);
                    offerDialog.Dispose();
                    offerDialog = null;
                    return result;
                }
                break;
        }

        // Reached for an unknown first segment and for any sub-key that a case's tests did not
        // match.
        return new ModuleResult(ModuleResultType.mrtNotFound);
    }
    /// <summary>
    /// Handles only keys that start with "orderBuy" followed by "manageLine", and ignores any
    /// segments after that. Unlike OpenModule, it runs no role query before opening the form. Any
    /// other key returns not-found.
    /// </summary>
    private ModuleResult OpenChildModule(string moduleKey, DevExpress.XtraEditors.XtraForm oCallerForm, object[] oParam) {
        // A null moduleKey throws here. An empty string splits into one empty segment, which
        // matches nothing and so returns not-found.
        string[] keyParts = moduleKey.Split('.');
        // keyParts.Length is checked before keyParts[1] is read, so a single-segment "orderBuy" returns
        // not-found instead of throwing.
        if (keyParts[0] == "orderBuy" && keyParts.Length > 1 && keyParts[1] == "manageLine") {
            Sto_Move.ManageLine pME = new Sto_Move.ManageLine();
            pME.Conn = Conn;
            // The caller's form is attached before ShowDialog, so ManageLine has its parent while
            // the dialog runs. OpenModule's "move.manageLine" branch opens the same form without
            // setting _parent_form.
            pME._parent_form = oCallerForm;
            ModuleResult resultLine = pME.ShowDialog(pME, oParam);
            pME.Dispose();
            return resultLine;
        }
        return new ModuleResult(ModuleResultType.mrtNotFound);
    }
}
