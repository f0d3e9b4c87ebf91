-- Schema of one company database (T-SQL). The tables, view and procedures the program's SQL and the
-- product's own classes use, with only the columns that code reads or writes. No rows: tests insert
-- their own. The SQL Server stand-in (stubs/SqlServer) loads this into each new catalog.

-- licence: read by ActivationForm, written by ActivationForm2
CREATE TABLE tClientActivationHistory (
    id int IDENTITY(1,1) PRIMARY KEY,
    rvh nvarchar(500) NULL,
    end_date nvarchar(200) NULL
);
CREATE TABLE tActivation (
    activation_id int IDENTITY(1,1) PRIMARY KEY,
    activation_start_date datetime NULL,
    com_hdd_name nvarchar(200) NULL,
    com_hdd_id nvarchar(500) NULL,
    activation_code_input nvarchar(200) NULL,
    activation_end_date_encoded nvarchar(200) NULL,
    activation_date nvarchar(200) NULL
);
GO
-- users, sign-in and rights
CREATE TABLE users (
    id int IDENTITY(1,1) PRIMARY KEY,
    user_name nvarchar(100) NOT NULL,
    password nvarchar(200) NULL,
    role_id int NULL
);
CREATE TABLE com_proc_dispatcher_input (
    user_id int NOT NULL,
    form_name nvarchar(50) NOT NULL
);
CREATE TABLE modulePermissions (
    id int IDENTITY(1,1) PRIMARY KEY,
    user_id int NOT NULL,
    module_name nvarchar(100) NOT NULL,
    warehouse_id int NOT NULL,
    perm bit NOT NULL DEFAULT 0
);
GO
-- warehouses and their series settings (MainForm.LinesAndLauncher.cs LoadSettings)
CREATE TABLE tWarehouse (
    warehouse_id int IDENTITY(1,1) PRIMARY KEY,
    name nvarchar(100) NULL,
    is_mandatory_series_no bit NULL,
    is_use_series_no bit NULL,
    is_show_series_dialog bit NULL,
    is_series_auto_fifo bit NULL,
    is_show_used_series_cbox bit NULL,
    is_only_1_series bit NULL,
    is_show_data_used_many_times bit NULL
);
GO
-- products, barcodes, batches (series) and stock moves
CREATE TABLE product (
    id int IDENTITY(1,1) PRIMARY KEY,
    name nvarchar(200) NOT NULL,
    price decimal(18,2) NULL,
    sale_price decimal(18,2) NULL,
    cost decimal(18,2) NULL,
    mul_qty decimal(18,4) NULL,
    mx_qty decimal(18,4) NULL,
    orlogo decimal(18,4) NULL,
    alt_barcode nvarchar(50) NULL,
    user_prefix nvarchar(50) NULL,
    user_suffix nvarchar(50) NULL,
    group_num_src nvarchar(50) NULL,
    vat_rate decimal(18,2) NULL,
    reg_no nvarchar(50) NULL,
    tulName nvarchar(100) NULL,
    nemeltName nvarchar(100) NULL,
    amt nvarchar(50) NULL,
    exp_qty decimal(18,2) NULL,
    zahialahName nvarchar(100) NULL,
    photo_file nvarchar(260) NULL
);
CREATE TABLE product_barcode (
    id int IDENTITY(1,1) PRIMARY KEY,
    barcode nvarchar(50) NOT NULL,
    product_id int NOT NULL,
    order_detail_id int NULL
);
CREATE TABLE product_series (
    seq int IDENTITY(1,1) PRIMARY KEY,
    product_id int NOT NULL,
    warehouse_id int NOT NULL,
    order_detail_id int NULL,
    group_num nvarchar(50) NULL,
    bar_code nvarchar(50) NULL,
    bar_date datetime NULL,
    exp_date datetime NULL,
    price decimal(18,2) NULL,
    qty decimal(18,4) NULL
);
CREATE TABLE stock_move (
    id int IDENTITY(1,1) PRIMARY KEY,
    product_id int NOT NULL,
    warehouse_id int NOT NULL,
    move_date datetime NOT NULL DEFAULT GETDATE(),
    qty_in decimal(18,4) NOT NULL DEFAULT 0,
    qty_out decimal(18,4) NOT NULL DEFAULT 0,
    sale_id int NULL
);
GO
-- the sale that payment saves, and what the program reads back after it
CREATE TABLE sale (
    id int IDENTITY(1,1) PRIMARY KEY,
    sale_date datetime NOT NULL DEFAULT GETDATE(),
    total decimal(18,2) NOT NULL,
    paid decimal(18,2) NOT NULL,
    guid nvarchar(50) NULL,
    user_id int NULL,
    warehouse_id int NULL
);
CREATE TABLE sale_line (
    id int IDENTITY(1,1) PRIMARY KEY,
    sale_id int NOT NULL,
    product_id int NOT NULL,
    qty decimal(18,4) NOT NULL,
    price decimal(18,2) NOT NULL,
    discount decimal(18,2) NULL,
    amount decimal(18,2) NOT NULL
);
CREATE TABLE tulult (
    barcode nvarchar(50) NOT NULL,
    too decimal(18,4) NULL,
    tooful decimal(18,4) NULL,
    move_type nvarchar(50) NOT NULL
);
CREATE TABLE trans (
    full_id nvarchar(50) NOT NULL,
    epos_id int NULL,
    table_name nvarchar(50) NULL,
    action_type_id int NULL
);
CREATE TABLE epos_pos (
    epos_id int IDENTITY(1,1) PRIMARY KEY,
    trans_date datetime NOT NULL DEFAULT GETDATE(),
    terminal_id nvarchar(50) NULL,
    card_number nvarchar(50) NULL,
    rrn nvarchar(50) NULL,
    approval_code nvarchar(50) NULL,
    amount decimal(18,2) NULL
);
CREATE TABLE sys_staff (
    account_id nvarchar(50) NOT NULL
);
GO
-- home-screen messages logged by cSetHomeMessages
CREATE TABLE home_message (
    id int IDENTITY(1,1) PRIMARY KEY,
    label_type nvarchar(1000) NULL,
    label_date datetime NULL,
    is_notify_item bit NULL,
    user_id int NULL
);
GO
-- the tables of the plug-in modules that the main window opens (each one a grid over its table)
CREATE TABLE role (
    id int IDENTITY(1,1) PRIMARY KEY,
    name nvarchar(100) NOT NULL
);
CREATE TABLE partner (
    id int IDENTITY(1,1) PRIMARY KEY,
    name nvarchar(200) NOT NULL,
    reg_no nvarchar(50) NULL,
    phone nvarchar(50) NULL
);
CREATE TABLE product_category (
    id int IDENTITY(1,1) PRIMARY KEY,
    name nvarchar(200) NOT NULL
);
CREATE TABLE product_bundle (
    id int IDENTITY(1,1) PRIMARY KEY,
    product_id int NOT NULL,
    item_product_id int NOT NULL,
    qty decimal(18,4) NOT NULL DEFAULT 1
);
CREATE TABLE sale_return (
    id int IDENTITY(1,1) PRIMARY KEY,
    sale_id int NULL,
    product_id int NOT NULL,
    qty decimal(18,4) NOT NULL,
    amount decimal(18,2) NULL,
    return_date datetime NOT NULL DEFAULT GETDATE()
);
CREATE TABLE order_buy (
    id int IDENTITY(1,1) PRIMARY KEY,
    order_date datetime NOT NULL DEFAULT GETDATE(),
    partner_id int NULL,
    product_id int NULL,
    qty decimal(18,4) NULL,
    price decimal(18,2) NULL
);
CREATE TABLE order_sent (
    id int IDENTITY(1,1) PRIMARY KEY,
    order_date datetime NOT NULL DEFAULT GETDATE(),
    partner_id int NULL,
    product_id int NULL,
    qty decimal(18,4) NULL,
    price decimal(18,2) NULL
);
CREATE TABLE order_sell (
    id int IDENTITY(1,1) PRIMARY KEY,
    order_date datetime NOT NULL DEFAULT GETDATE(),
    partner_id int NULL,
    product_id int NULL,
    qty decimal(18,4) NULL,
    price decimal(18,2) NULL
);
CREATE TABLE order_offer (
    id int IDENTITY(1,1) PRIMARY KEY,
    order_date datetime NOT NULL DEFAULT GETDATE(),
    partner_id int NULL,
    product_id int NULL,
    qty decimal(18,4) NULL,
    price decimal(18,2) NULL
);
CREATE TABLE jor (
    id int IDENTITY(1,1) PRIMARY KEY,
    jor_date datetime NOT NULL DEFAULT GETDATE(),
    jor_key nvarchar(50) NULL,
    note nvarchar(500) NULL
);
CREATE TABLE cart (
    id int IDENTITY(1,1) PRIMARY KEY,
    name nvarchar(100) NOT NULL
);
CREATE TABLE kass (
    id int IDENTITY(1,1) PRIMARY KEY,
    name nvarchar(100) NOT NULL
);
CREATE TABLE pos_machine (
    id int IDENTITY(1,1) PRIMARY KEY,
    name nvarchar(100) NOT NULL,
    terminal_id nvarchar(50) NULL
);
CREATE TABLE phoneapp_setting (
    id int IDENTITY(1,1) PRIMARY KEY,
    name nvarchar(100) NOT NULL,
    value nvarchar(500) NULL
);
GO
-- stock on hand per product and warehouse up to the end of today
CREATE VIEW v_stock_on_hand AS
    SELECT product_id, warehouse_id, SUM(qty_in - qty_out) AS qty
    FROM stock_move
    WHERE CONVERT(date, move_date) <= CONVERT(date, GETDATE())
    GROUP BY product_id, warehouse_id
GO
-- the item table of the sales screen: each product with its first barcode and its stock on hand
-- today in the warehouse @see_all_products; @is_all = 0 leaves out products with none in stock
CREATE PROCEDURE dbo.posma_uldegdelNUnuudur
    @see_all_products int,
    @is_all bit = 0
AS
BEGIN
    SELECT p.id, p.id AS code, p.name,
        (SELECT MIN(b.barcode) FROM product_barcode b WHERE b.product_id = p.id) AS barcode,
        (SELECT MIN(b.id) FROM product_barcode b WHERE b.product_id = p.id) AS barcode_id,
        p.id AS product_id, 0 AS order_detail_id, p.id AS seq,
        p.orlogo, p.price, p.sale_price, p.mul_qty, p.mx_qty, p.alt_barcode, p.user_prefix, p.user_suffix,
        p.group_num_src, p.vat_rate, p.reg_no, p.tulName, p.nemeltName, p.zahialahName, p.amt, p.exp_qty,
        @see_all_products AS warehouse_id,
        ISNULL(s.qty, 0) AS uldegdel
    FROM product p
    LEFT JOIN v_stock_on_hand s ON s.product_id = p.id AND s.warehouse_id = @see_all_products
    WHERE @is_all = 1 OR ISNULL(s.qty, 0) > 0
    ORDER BY p.id;
END
GO
-- the barcode list of the sales screen
CREATE PROCEDURE dbo.posma_moveDay_bizLocation_barcodeChangeList
AS
BEGIN
    SELECT barcode, product_id, order_detail_id FROM product_barcode ORDER BY id;
END
GO
-- products with their cost (checked before a barcode is attached to a product)
CREATE PROCEDURE dbo.products
AS
BEGIN
    SELECT id, name, cost FROM product ORDER BY id;
END
GO
-- the photo file of the product that has this barcode
CREATE PROCEDURE dbo.posma_getCommodityPropertyValue
    @barcode nvarchar(50)
AS
BEGIN
    SELECT p.photo_file AS FileName_
    FROM product_barcode b
    JOIN product p ON p.id = b.product_id
    WHERE b.barcode = @barcode AND p.photo_file IS NOT NULL;
END
GO
-- logs one home-screen message
CREATE PROCEDURE dbo.cSetHomeMessages
    @mlabel_type nvarchar(1000) = NULL,
    @mlabel_date datetime = NULL,
    @mis_notify_item bit = NULL,
    @user_id int = NULL
AS
BEGIN
    INSERT INTO home_message (label_type, label_date, is_notify_item, user_id)
    VALUES (@mlabel_type, @mlabel_date, @mis_notify_item, @user_id);
END
GO
-- the 30 latest purchase batches still in stock (all warehouses when @warehouse_id is NULL);
-- a batch past its expiry date is flagged
CREATE PROCEDURE dbo.sp__get_top30_buyorder
    @warehouse_id int = NULL
AS
BEGIN
    SELECT TOP 30 s.seq, s.product_id, s.order_detail_id, s.group_num, s.bar_code, s.bar_date, s.exp_date,
        s.price, s.qty,
        CASE WHEN s.exp_date < GETDATE() THEN 1 ELSE 0 END AS is_validate_error,
        NULL AS message, NULL AS critical_massages, NULL AS suggest_false_bar, NULL AS suggested_bar_date
    FROM product_series s
    WHERE (@warehouse_id IS NULL OR s.warehouse_id = @warehouse_id) AND s.qty > 0
    ORDER BY s.bar_date DESC;
END
GO
-- 1 when the product has no batch in stock in the warehouse with that expiry day, or it has expired
CREATE PROCEDURE dbo.sp__check_validating_combo
    @junior_key nvarchar(50),
    @warehouse_id int,
    @bar_date datetime
AS
BEGIN
    SELECT CASE WHEN EXISTS (
            SELECT 1 FROM product_series s
            WHERE s.product_id = @junior_key AND s.warehouse_id = @warehouse_id AND s.qty > 0
                AND CONVERT(date, s.exp_date) = CONVERT(date, @bar_date)
                AND CONVERT(date, s.exp_date) >= CONVERT(date, GETDATE()))
        THEN 0 ELSE 1 END AS is_validate_error;
END
GO
-- the user with this name and password (none when they do not match)
CREATE PROCEDURE dbo.sp_user_login
    @user_name nvarchar(100),
    @password nvarchar(200)
AS
BEGIN
    SELECT id, user_name, role_id FROM users WHERE user_name = @user_name AND password = @password;
END
GO
-- the forms a user may open, and the modules allowed per warehouse
CREATE PROCEDURE dbo.sp_user_permissions
    @user_id int
AS
BEGIN
    SELECT form_name FROM com_proc_dispatcher_input WHERE user_id = @user_id ORDER BY form_name;
    SELECT module_name, warehouse_id, perm FROM modulePermissions WHERE user_id = @user_id;
END
GO
-- prescription lines (ND_Jor.PMain) and e-prescription lines with their journal key (eJor.PMain),
-- which the main window adds to the basket (MainForm.LoadAndPayment.cs OpenDocumentEditor, MainForm.UpdatesAndBaskets.cs
-- ProcessOrderDialog); its other ND columns are read under hidden names
CREATE TABLE nd_jor (
    id int IDENTITY(1,1) PRIMARY KEY,
    nemeltName nvarchar(50) NULL,
    too decimal(18,4) NULL
);
CREATE TABLE ejor (
    id int IDENTITY(1,1) PRIMARY KEY,
    guid nvarchar(50) NULL,
    jor_key nvarchar(50) NULL,
    is_order bit NULL,
    bar_code nvarchar(50) NULL,
    quantity decimal(18,4) NULL,
    orig_price decimal(18,2) NULL,
    conversion_ratio decimal(18,4) NULL
);
GO
