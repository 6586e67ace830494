namespace OrderEntry {
    partial class ReceiptActPrintForm {
        System.ComponentModel.IContainer components = null;
    }
}
