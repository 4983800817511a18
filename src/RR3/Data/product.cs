/*
 * Plain data holders for store products: a product with its list of prices, a price with nullable
 * amounts and discount and promotion fields, and a promotion rule. Dates are kept as strings, and
 * nothing here parses or validates them. ProductCurrencyType pairs each Currency with its name
 * string through fixed static instances.
 */
using System.Collections.Generic;

namespace RR3.Data
{
    /// <summary>
    /// KR_KRW is 0, so it is also the default value of an uninitialised Currency field.
    /// </summary>
    public enum Currency
    {
        KR_KRW,
        US_USD
    }

    /// <summary>
    /// Only the two static instances exist: the class is sealed, so its protected constructor is
    /// reachable only from inside it, and instances can be compared by reference.
    /// </summary>
    public sealed class ProductCurrencyType
    {
        private string _name;
        private Currency _value;

        /// <summary>
        /// Each name matches its Currency member's name, e.g. US_USD pairs "US_USD" with
        /// Currency.US_USD, so a new currency needs both an enum member and a field here.
        /// </summary>
        public static readonly ProductCurrencyType KR_KRW = new ProductCurrencyType( "KR_KRW", Currency.KR_KRW );
        public static readonly ProductCurrencyType US_USD = new ProductCurrencyType( "US_USD", Currency.US_USD );

        protected ProductCurrencyType( string name, Currency value )
        {
            _name = name;
            _value = value;
        }

        public string Name { get { return _name; } }
        public Currency Value { get { return _value; } }
    }

    #region Product
    /// <summary>
    /// A new product has No set to -1, empty strings rather than null, and an empty price list
    /// ready to add to.
    /// </summary>
    public class Product
    {
        public Product()
        {
            _no = -1;
            _id = "";
            _name = "";
            _spec = "";
            _category = "";
            _priceList = new List<Price>();
        }

        public int No
        {
            get { return _no; }
            set { _no = value; }
        }
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Spec
        {
            get { return _spec; }
            set { _spec = value; }
        }
        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }
        /// <summary>
        /// The setter replaces the list object itself and accepts null, so callers holding the old
        /// list no longer see changes.
        /// </summary>
        public List<Price> PriceList
        {
            get { return _priceList; }
            set { _priceList = value; }
        }
        // attributes
        private int _no;
        private string _id;
        private string _name;
        private string _spec;
        private string _category;
        // sub structures
        private List<Price> _priceList;
    }

    /// <summary>
    /// Defaults differ by field: Price1, DiscountedPrice and PromotionPrice start null,
    /// DiscountRate and PromotionType start at 0, PromotionValue at -1, CurrencyType at KR_KRW, and
    /// both dates null.
    /// </summary>
    public class Price
    {
        public Price()
        {
            _price = null;
            _currencyType = Currency.KR_KRW;
            _discountRate = 0;
            _discountedPrice = null;
            _promotionPrice = null;
            _promotionType = 0;
            _promotionValue = -1;
            _fromDate = null;
            _toDate = null;
        }

        /// <summary>
        /// Nullable, so a null price can be told apart from a price of 0.
        /// </summary>
        public int? Price1
        {
            get { return _price; }
            set { _price = value; }
        }
        public Currency CurrencyType
        {
            get { return _currencyType; }
            set { _currencyType = value; }
        }
        public int? DiscountRate
        {
            get { return _discountRate; }
            set { _discountRate = value; }
        }
        public int? DiscountedPrice
        {
            get { return _discountedPrice; }
            set { _discountedPrice = value; }
        }
        public int? PromotionPrice
        {
            get { return _promotionPrice; }
            set { _promotionPrice = value; }
        }
        public int? PromotionType
        {
            get { return _promotionType; }
            set { _promotionType = value; }
        }
        public int? PromotionValue
        {
            get { return _promotionValue; }
            set { _promotionValue = value; }
        }
        /// <summary>
        /// Dates are raw strings, and no format is checked or parsed here.
        /// </summary>
        public string FromDate
        {
            get { return _fromDate; }
            set { _fromDate = value; }
        }
        public string ToDate
        {
            get { return _toDate; }
            set { _toDate = value; }
        }

        // attribute
        private int? _price;
        private Currency _currencyType;
        private int? _discountRate;
        private int? _discountedPrice;
        private int? _promotionPrice;
        private int? _promotionType;
        private int? _promotionValue;
        private string _fromDate;
        private string _toDate;
    }
    #endregion

    #region PromotionRules
    /// <summary>
    /// Every field starts null, and all of them, including the dates and CountriesRestrict, are raw
    /// strings that are not parsed here.
    /// </summary>
    public class PromotionRules
    {
        public PromotionRules()
        {
            _ruleId = null;
            _productsSpecifiers = null;
            _eventStartDate = null;
            _eventEndDate = null;
            _countriesRestrict = null;
        }

        public string RuleId
        {
            get { return _ruleId; }
            set { _ruleId = value; }
        }
        public string ProductSpecifiers
        {
            get { return _productsSpecifiers; }
            set { _productsSpecifiers = value; }
        }
        public string EventStartDate
        {
            get { return _eventStartDate; }
            set { _eventStartDate = value; }
        }
        public string EventEndDate
        {
            get { return _eventEndDate; }
            set { _eventEndDate = value; }
        }
        public string CountriesRestrict
        {
            get { return _countriesRestrict; }
            set { _countriesRestrict = value; }
        }

        private string _ruleId;
        private string _productsSpecifiers;
        private string _eventStartDate;
        private string _eventEndDate;
        private string _countriesRestrict;
    }
    #endregion
}
