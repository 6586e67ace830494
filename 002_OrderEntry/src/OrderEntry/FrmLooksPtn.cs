namespace AlneNix
{
    /// <summary>
    /// Button kinds of a user-defined field (the BtnType of an extra field definition): which
    /// look-up form, calendar or numeric pad the field's button opens. 0 is a field without a
    /// button; numbers from 10000 up are user search forms (FORMID of the form table), which
    /// DataHouseControl handles apart from these.
    /// </summary>
    public enum FrmLooksPtn
    {
        itemcdBtn = 1,
        bumoBtn,
        custcdBtn,
        priceunitBtn,
        CIQ_Btn,
        currencyBtn,
        vendorstore,
        workBtn,
        processBtn,
        sakuhinBtn,
        jlineBtn,
        tanakaBtn,
        jrecBtn,
        MoldBtnOnly,
        hatyakuBtn,
        sorderBtn,
        baikatuBtn,
        bankBtn,
        wmanBtn,
        pBtn,
        commonBtn,
        vehiBtn,
        payeeBtn,
        iporderBtn,
        calendarBtn,
        tenkeyBtn
    }
}
