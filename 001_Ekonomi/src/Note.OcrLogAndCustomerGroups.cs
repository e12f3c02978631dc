/*
 * Builds OCR payment reference strings for bills from customer data and an OCR profile, and keeps
 * audit and customer-group records in the database. XCreateOCR reads the customer's numbers and
 * the active OCR profile for the customer's company and currency. It shapes up to three numeric
 * parts, pads them with fill digits to a minimum length, hands assembly and truncation to
 * GetOCRwoModCheck, then appends a check digit. GetCustomerGroup returns IDs in an array that ends
 * at its first empty slot, and AddCustomerGroup walks such an array, linking or reactivating each
 * group and logging through InsertLogEntry. Every database method opens and closes its own
 * connection from databaseConnection2 and reports a SqlException through SqlExceptionError before
 * returning a fallback.
 */
using System ;
using System . Data ;
using System . Data . SqlClient ;
using System . Windows . Forms ;

namespace Ekonomi
{
public partial class Note : Form
{
/// <summary>
/// Returns the OCR string for one bill, or an empty string when either lookup raises a
/// SqlException. The same connection object is opened and closed twice in sequence, once per query.
/// Only SqlException is caught, so a profile value that Convert cannot parse throws out of the
/// method.
/// </summary>
private string XCreateOCR ( string billNumber , string currency , string customerID )
{
bool trueValue = true ;
SqlConnection sqlConnection1 = ConnectToDatabase ( databaseConnection2 ) ;
SqlCommand command ;
SqlDataReader reader ;
string commandString ;
// These stay empty when no Customer row matches, so a part drawn from them contributes nothing.
string customerNumber = "" ;
string organisationNumber = "" ;
try
{
command = new System . Data . SqlClient . SqlCommand ( ) ;
command . Connection = sqlConnection1 ;
command . CommandType = System . Data . CommandType . Text ;
commandString = "" ;
commandString = "SELECT " + " CustomerNumber " + ", OrganisationNumber " + " FROM Customer " + " WHERE CustomerID = @customerID" ;
command . Parameters . AddWithValue ( "@customerID" , customerID ?? "" ) ;
command . CommandText = String . Format ( commandString , this . Name ) ;
sqlConnection1 . Open ( ) ;
reader = command . ExecuteReader ( ) ;
if ( reader . HasRows )
{
// Only the first row is read, so a CustomerID matching several rows uses whichever comes first.
reader . Read ( ) ;
customerNumber = reader [ "CustomerNumber" ] . ToString ( ) ;
organisationNumber = reader [ "OrganisationNumber" ] . ToString ( ) ;
}
}
catch ( System . Data . SqlClient . SqlException ex )
{
SqlExceptionError ( ex ) ;
return "" ;
}
finally
{
sqlConnection1 . Close ( ) ;
}
// Defaults used when no active profile matches the company and currency: the bill number alone in
// position 1, no length control, minimum length 5, maximum 12, zero fill after the parts, and no
// check digits.
bool useCustomerNumber = false ;
bool useBillNumber = true ;
bool useOrganisationNumber = false ;
short customerNumberOrder = 0 ;
short billNumberOrder = 1 ;
short organisationNumberOrder = 0 ;
bool customerNumberLength = false ;
bool billNumberLength = false ;
bool organisationNumberLength = false ;
short customerNumberLengthInt = 5 ;
short billNumberLengthInt = 5 ;
short organisationNumberLengthInt = 5 ;
short lengthMin = 5 ;
short lengthMax = 12 ;
string startFill = "" ;
string fill = "000000000000000" ;
short fillPosition = 0 ;
bool fillRandom = false ;
bool checkLength = false ;
bool checkModulus = false ;
short modulus = 0 ;
try
{
command = new System . Data . SqlClient . SqlCommand ( ) ;
command . Connection = sqlConnection1 ;
command . CommandType = System . Data . CommandType . Text ;
commandString = "" ;
// The profile must be active and must have an active company link and an active currency link, and
// the customer is tied in through CompanyID. Only the first matching row is read, so with several
// matching profiles the choice follows the database's row order.
commandString = "SELECT " + "OCRProfile.CustomerNumber" + ",OCRProfile.BillNumber" + ",OCRProfile.OrganisationNumber" + ",OCRProfile.CustomerNumberOrder" + ",OCRProfile.BillNumberOrder" + ",OCRProfile.OrganisationNumberOrder" + ",OCRProfile.CustomerNumberLength" + ",OCRProfile.BillNumberLength" + ",OCRProfile.OrganisationNumberLength" + ",OCRProfile.CustomerNumberLengthInt" + ",OCRProfile.BillNumberLengthInt" + ",OCRProfile.OrganisationNumberLengthInt" + ",OCRProfile.LengthMin" + ",OCRProfile.LengthMax" + ",OCRProfile.StartFill" + ",OCRProfile.Fill" + ",OCRProfile.FillPosition" + ",OCRProfile.FillRandom" + ",OCRProfile.CheckLength" + ",OCRProfile.CheckModulus" + ",OCRProfile.Modulus " + "FROM OCRProfile" + ", OCRProfileCompany" + ", OCRProfileCurrency" + ", Customer " + "WHERE " + " OCRProfile.Active" + " = 'True' " + "AND" + " OCRProfileCompany.OCRProfileID" + " = OCRProfile.OCRProfileID " + "AND" + " OCRProfileCompany.Active" + " = 'True' " + "AND" + " OCRProfileCurrency.OCRProfileID" + " = OCRProfile.OCRProfileID " + "AND" + " OCRProfileCurrency.Active" + " = 'True' " + "AND" + " OCRProfileCurrency.Currency" + " = @currency " + "AND" + " Customer.CustomerID" + " = @customerID " + "AND" + " Customer.CompanyID" + " = OCRProfileCompany.CompanyID" ;
command . Parameters . AddWithValue ( "@currency" , currency ?? "" ) ;
command . Parameters . AddWithValue ( "@customerID" , customerID ?? "" ) ;
command . CommandText = String . Format ( commandString , this . Name ) ;
sqlConnection1 . Open ( ) ;
reader = command . ExecuteReader ( ) ;
if ( reader . HasRows )
{
reader . Read ( ) ;
useCustomerNumber = Convert . ToBoolean ( reader [ "CustomerNumber" ] . ToString ( ) ) ;
useBillNumber = Convert . ToBoolean ( reader [ "BillNumber" ] . ToString ( ) ) ;
useOrganisationNumber = Convert . ToBoolean ( reader [ "OrganisationNumber" ] . ToString ( ) ) ;
customerNumberOrder = Convert . ToInt16 ( reader [ "CustomerNumberOrder" ] . ToString ( ) ) ;
billNumberOrder = Convert . ToInt16 ( reader [ "BillNumberOrder" ] . ToString ( ) ) ;
organisationNumberOrder = Convert . ToInt16 ( reader [ "OrganisationNumberOrder" ] . ToString ( ) ) ;
customerNumberLength = Convert . ToBoolean ( reader [ "CustomerNumberLength" ] . ToString ( ) ) ;
billNumberLength = Convert . ToBoolean ( reader [ "BillNumberLength" ] . ToString ( ) ) ;
organisationNumberLength = Convert . ToBoolean ( reader [ "OrganisationNumberLength" ] . ToString ( ) ) ;
customerNumberLengthInt = Convert . ToInt16 ( reader [ "CustomerNumberLengthInt" ] . ToString ( ) ) ;
billNumberLengthInt = Convert . ToInt16 ( reader [ "BillNumberLengthInt" ] . ToString ( ) ) ;
organisationNumberLengthInt = Convert . ToInt16 ( reader [ "OrganisationNumberLengthInt" ] . ToString ( ) ) ;
lengthMin = Convert . ToInt16 ( reader [ "LengthMin" ] . ToString ( ) ) ;
lengthMax = Convert . ToInt16 ( reader [ "LengthMax" ] . ToString ( ) ) ;
startFill = reader [ "StartFill" ] . ToString ( ) ;
fill = reader [ "Fill" ] . ToString ( ) ;
fillPosition = Convert . ToInt16 ( reader [ "FillPosition" ] . ToString ( ) ) ;
fillRandom = Convert . ToBoolean ( reader [ "FillRandom" ] . ToString ( ) ) ;
checkLength = Convert . ToBoolean ( reader [ "CheckLength" ] . ToString ( ) ) ;
checkModulus = Convert . ToBoolean ( reader [ "CheckModulus" ] . ToString ( ) ) ;
modulus = Convert . ToInt16 ( reader [ "Modulus" ] . ToString ( ) ) ;
}
}
catch ( System . Data . SqlClient . SqlException ex )
{
SqlExceptionError ( ex ) ;
return "" ;
}
finally
{
sqlConnection1 . Close ( ) ;
}
string ocrPart1 = "" ;
string ocrPart2 = "" ;
string ocrPart3 = "" ;
// With length control on, a part is cut or padded to exactly its LengthInt. Longer values keep
// their rightmost digits, so customer number 1234567 with length 5 becomes 34567. Shorter ones get
// leading zeros, so 42 becomes 00042.
if ( customerNumberLength == trueValue )
{
if ( customerNumber . Length > customerNumberLengthInt )
{
customerNumber = customerNumber . Substring ( customerNumber . Length - customerNumberLengthInt , customerNumberLengthInt ) ;
}
else if ( customerNumber . Length < customerNumberLengthInt )
{
string zeros = "" ;
short counter = 0 ;
// The do-while always runs at least once, so this guard mirrors the branch condition and keeps a
// zero from being added when nothing is missing.
if ( 0 < customerNumberLengthInt - customerNumber . Length )
{
do
{
zeros = String . Concat ( zeros , "0" ) ;
counter = ( short ) ( counter + 1 ) ;
} while ( counter < customerNumberLengthInt - customerNumber . Length ) ;
}
customerNumber = String . Concat ( zeros , customerNumber ) ;
}
}
// The bill number follows the same cut-or-pad rule, using billNumberLengthInt.
if ( billNumberLength == trueValue )
{
if ( billNumber . Length > billNumberLengthInt )
{
billNumber = billNumber . Substring ( billNumber . Length - billNumberLengthInt , billNumberLengthInt ) ;
}
else if ( billNumber . Length < billNumberLengthInt )
{
string zeros = "" ;
short counter = 0 ;
if ( 0 < billNumberLengthInt - billNumber . Length )
{
do
{
zeros = String . Concat ( zeros , "0" ) ;
counter = ( short ) ( counter + 1 ) ;
} while ( counter < billNumberLengthInt - billNumber . Length ) ;
}
billNumber = String . Concat ( zeros , billNumber ) ;
}
}
// The organisation number follows the same cut-or-pad rule, using organisationNumberLengthInt.
if ( organisationNumberLength == trueValue )
{
if ( organisationNumber . Length > organisationNumberLengthInt )
{
organisationNumber = organisationNumber . Substring ( organisationNumber . Length - organisationNumberLengthInt , organisationNumberLengthInt ) ;
}
else if ( organisationNumber . Length < organisationNumberLengthInt )
{
string zeros = "" ;
short counter = 0 ;
if ( 0 < organisationNumberLengthInt - organisationNumber . Length )
{
do
{
zeros = String . Concat ( zeros , "0" ) ;
counter = ( short ) ( counter + 1 ) ;
} while ( counter < organisationNumberLengthInt - organisationNumber . Length ) ;
}
organisationNumber = String . Concat ( zeros , organisationNumber ) ;
}
}
// Each of the three positions takes the first enabled source whose order equals it, checked in the
// order customer, bill, organisation. A source whose order is outside 1 to 3 is never placed. When
// two sources share an order, the later one is dropped, and a position nothing claims stays empty.
if ( useCustomerNumber == trueValue && customerNumberOrder == 1 )
{
ocrPart1 = customerNumber ;
}
else if ( useBillNumber == trueValue && billNumberOrder == 1 )
{
ocrPart1 = billNumber ;
}
else if ( useOrganisationNumber == trueValue && organisationNumberOrder == 1 )
{
ocrPart1 = organisationNumber ;
}
if ( useCustomerNumber == trueValue && customerNumberOrder == 2 )
{
ocrPart2 = customerNumber ;
}
else if ( useBillNumber == trueValue && billNumberOrder == 2 )
{
ocrPart2 = billNumber ;
}
else if ( useOrganisationNumber == trueValue && organisationNumberOrder == 2 )
{
ocrPart2 = organisationNumber ;
}
if ( useCustomerNumber == trueValue && customerNumberOrder == 3 )
{
ocrPart3 = customerNumber ;
}
else if ( useBillNumber == trueValue && billNumberOrder == 3 )
{
ocrPart3 = billNumber ;
}
else if ( useOrganisationNumber == trueValue && organisationNumberOrder == 3 )
{
ocrPart3 = organisationNumber ;
}
// Each part passes through GetIntFromString and is emptied if CheckIntString rejects the result. A
// rejected part drops out of the reference without stopping it.
ocrPart1 = GetIntFromString ( ocrPart1 ) ;
ocrPart2 = GetIntFromString ( ocrPart2 ) ;
ocrPart3 = GetIntFromString ( ocrPart3 ) ;
if ( !CheckIntString ( ocrPart1 ) )
{
ocrPart1 = "" ;
}
if ( !CheckIntString ( ocrPart2 ) )
{
ocrPart2 = "" ;
}
if ( !CheckIntString ( ocrPart3 ) )
{
ocrPart3 = "" ;
}
// usedLength counts the start fill plus the parts, and each enabled check reserves one more digit.
// With the defaults, a bill number kept as 123 gives usedLength 3 and no check digits. fillLength
// is then 5 - 3 = 2, the fill becomes 00, and the reference is 12300.
int partsLength = ocrPart2 . Length + ocrPart3 . Length + ocrPart1 . Length ;
short usedLength = ( short ) ( startFill . Length + partsLength ) ;
short checkDigits = 0 ;
if ( checkLength == trueValue )
{
checkDigits = 1 ;
}
if ( checkModulus == trueValue )
{
checkDigits = ( short ) ( checkDigits + 1 ) ;
}
short fillLength = ( short ) ( lengthMin - ( short ) ( checkDigits + usedLength ) ) ;
// A fillLength of zero or less means the parts already reach lengthMin, and the fill is dropped
// entirely.
if ( fillLength > 0 )
{
if ( !fillRandom )
{
// A fixed fill shorter than needed is extended with zeros, and a longer one is cut to its first
// fillLength characters. A profile fill of 12345 with fillLength 3 gives 123, and a fill of 9
// gives 900.
if ( fillLength > fill . Length )
{
short missing = ( short ) ( fillLength - fill . Length ) ;
short counter = 0 ;
if ( 0 < missing )
{
do
{
fill = String . Concat ( fill , "0" ) ;
counter = ( short ) ( counter + 1 ) ;
} while ( counter < missing ) ;
}
}
else
{
fill = fill . Substring ( 0 , fillLength ) ;
}
}
else
{
// Random fill replaces the profile fill with fillLength digits from the form's randNum generator,
// so two calls for the same bill can give different references.
fill = "" ;
short counter = 0 ;
if ( 0 < fillLength )
{
do
{
int randomDigit = randNum . Next ( 0 , 9 ) ;
fill = String . Concat ( fill , randomDigit . ToString ( ) ) ;
counter = ( short ) ( counter + 1 ) ;
} while ( counter < fillLength ) ;
}
}
}
else
{
fill = "" ;
}
// GetOCRwoModCheck places the fill, truncates to lengthMax and appends the length digit. The
// modulus digit is added here afterwards, because it is computed over the finished string.
string ocr = GetOCRwoModCheck ( startFill , ocrPart1 , ocrPart2 , ocrPart3 , lengthMax , fill , fillPosition , checkLength , checkModulus ) ;
if ( checkModulus == trueValue )
{
// Modulus 0 appends the GetLuhn result and 1 appends the GetMod11 result. Any other value appends
// nothing, even with checkModulus on.
if ( modulus == 0 )
{
ocr = String . Concat ( ocr , GetLuhn ( ocr ) ) ;
}
else if ( modulus == 1 )
{
string mod11 = GetMod11 ( ocr ) ;
// An X result is replaced by changing one digit and computing again. With a fill, its last digit
// is raised by one (9 wraps to 0) and the string is rebuilt. Without a fill, the third character
// from the end is raised instead and the last two characters stay in place. Either way the total
// length, and so any length digit, is unchanged.
if ( mod11 == "X" )
{
if ( fill . Length > 0 )
{
short digit = ( short ) ( Convert . ToInt16 ( fill . Substring ( fill . Length - 1 , 1 ) ) + 1 ) ;
if ( digit > 9 )
{
digit = 0 ;
}
fill = String . Concat ( fill . Substring ( 0 , fill . Length - 1 ) , digit . ToString ( ) ) ;
ocr = GetOCRwoModCheck ( startFill , ocrPart1 , ocrPart2 , ocrPart3 , lengthMax , fill , fillPosition , checkLength , true ) ;
}
else
{
short digit = ( short ) ( Convert . ToInt16 ( ocr . Substring ( ocr . Length - 3 , 1 ) ) + 1 ) ;
if ( digit > 9 )
{
digit = 0 ;
}
ocr = String . Concat ( ocr . Substring ( 0 , ocr . Length - 3 ) , digit . ToString ( ) , ocr . Substring ( ocr . Length - 2 , 2 ) ) ;
}
mod11 = GetMod11 ( ocr ) ;
}
ocr = String . Concat ( ocr , mod11 ) ;
}
}
return ocr ;
}
/// <summary>
/// Joins the start fill, the parts and the fill, with the fill placed by intFillPosition: 0 after
/// the parts, 1 before them, 2 after the first part, 3 after the second. Any other position leaves
/// the string empty. The maximum is lowered by one for each check digit still to come, so the
/// finished reference fits intLengthMax, and any excess is cut from the right end.
/// </summary>
private string GetOCRwoModCheck ( string strStart , string ocrString1 , string ocrString2 , string ocrString3 , short intLengthMax , string strFill , short intFillPosition , bool boolCheckLength , bool boolCheckModulus )
{
bool trueValue = true ;
string ocr = "" ;
if ( intFillPosition == 0 )
{
ocr = String . Concat ( new string [ 5 ] { strStart , ocrString1 , ocrString2 , ocrString3 , strFill } ) ;
}
else if ( intFillPosition == 1 )
{
ocr = String . Concat ( new string [ 5 ] { strStart , strFill , ocrString1 , ocrString2 , ocrString3 } ) ;
}
else if ( intFillPosition == 2 )
{
ocr = String . Concat ( new string [ 5 ] { strStart , ocrString1 , strFill , ocrString2 , ocrString3 } ) ;
}
else if ( intFillPosition == 3 )
{
ocr = String . Concat ( new string [ 5 ] { strStart , ocrString1 , ocrString2 , strFill , ocrString3 } ) ;
}
if ( boolCheckLength == trueValue )
{
intLengthMax = ( short ) ( intLengthMax - 1 ) ;
}
if ( boolCheckModulus == trueValue )
{
intLengthMax = ( short ) ( intLengthMax - 1 ) ;
}
if ( ocr . Length > intLengthMax )
{
ocr = ocr . Substring ( 0 , intLengthMax ) ;
}
// The length digit is the units digit of the final length, counting itself and any modulus digit.
// A 10-character body with both checks gives a total of 12 and appends 2, and each branch below
// takes the units digit for its range.
if ( boolCheckLength == trueValue )
{
short totalLength = ( short ) ( ocr . Length + 1 ) ;
if ( boolCheckModulus == trueValue )
{
totalLength = ( short ) ( totalLength + 1 ) ;
}
if ( totalLength < 10 )
{
ocr = String . Concat ( ocr , totalLength . ToString ( ) ) ;
}
else if ( totalLength < 100 )
{
ocr = String . Concat ( ocr , totalLength . ToString ( ) . Substring ( 1 , 1 ) ) ;
}
else if ( totalLength < 1000 )
{
ocr = String . Concat ( ocr , totalLength . ToString ( ) . Substring ( 2 , 1 ) ) ;
}
else if ( totalLength < 10000 )
{
ocr = String . Concat ( ocr , totalLength . ToString ( ) . Substring ( 3 , 1 ) ) ;
}
else if ( totalLength < 100000 )
{
ocr = String . Concat ( ocr , totalLength . ToString ( ) . Substring ( 4 , 1 ) ) ;
}
}
return ocr ;
}
/// <summary>
/// Writes a Log row with the title and text capped at 50 and 99999 characters, the current time and
/// the logged-in user. Returns the new identity read back in the same batch, or an empty string on
/// a SqlException or when no row comes back.
/// </summary>
private string LogSaveNew ( string title , string text )
{
SqlCommand command ;
SqlDataReader reader ;
SqlConnection sqlConnection1 = ConnectToDatabase ( databaseConnection2 ) ;
string commandString ;
string identity = "" ;
try
{
command = new System . Data . SqlClient . SqlCommand ( ) ;
command . Connection = sqlConnection1 ;
command . CommandType = System . Data . CommandType . Text ;
DateTime now = DateTime . Now ;
commandString = "" ;
commandString = "INSERT INTO [Log] (" + "[Title]" + ",[Text]" + ",[DateCreated]" + ",[UserCreated]" + ") VALUES(" + "@title" + ", " + "@text" + ", " + "'" + ConvertToSqlDateTime ( now ) + "'" + ", " + "@userName" + ");" + " select @@identity as IdentityNo5" ;
command . Parameters . AddWithValue ( "@title" , LimitLength ( title , 50 ) ) ;
command . Parameters . AddWithValue ( "@text" , LimitLength ( text , 99999 ) ) ;
command . Parameters . AddWithValue ( "@userName" , loggedInUser . UserName ?? "" ) ;
command . CommandText = String . Format ( commandString , this . Name ) ;
sqlConnection1 . Open ( ) ;
reader = command . ExecuteReader ( ) ;
if ( reader . HasRows )
{
reader . Read ( ) ;
identity = reader [ "IdentityNo5" ] . ToString ( ) ;
}
}
catch ( System . Data . SqlClient . SqlException ex )
{
SqlExceptionError ( ex ) ;
return "" ;
}
finally
{
sqlConnection1 . Close ( ) ;
}
return identity ;
}
/// <summary>
/// Treats null as empty and keeps the first maxLength characters; a value at or under the limit is
/// returned as it is.
/// </summary>
private static string LimitLength ( string value , int maxLength )
{
value = value ?? "" ;
return value . Length > maxLength ? value . Substring ( 0 , maxLength ) : value ;
}
/// <summary>
/// Returns active CustomerGroupID values filtered by sqlString, which is appended right after the
/// Active condition, so it is empty or starts with a space and a connective. The array has at least
/// 10 slots, and every unused slot holds an empty string; AddCustomerGroup stops at the first empty
/// entry. On a SqlException the IDs read so far are returned.
/// </summary>
private string [ ] GetCustomerGroup ( string sqlString )
{
string [ ] list = new string [ 10 ];
int count = 0 ;
SqlCommand command ;
int i ;
SqlDataReader reader ;
SqlConnection sqlConnection1 = ConnectToDatabase ( databaseConnection2 ) ;
for ( i = 0 ; i <= list . Length - 1; i ++ )
{
list [ i ] = "" ;
}
string commandString ;
try
{
command = new System . Data . SqlClient . SqlCommand ( ) ;
command . Connection = sqlConnection1 ;
command . CommandType = System . Data . CommandType . Text ;
commandString = "" ;
commandString = String . Concat ( "SELECT CustomerGroupID " , "FROM CustomerGroup WHERE Active = 'True' " , sqlString ) ;
command . CommandText = String . Format ( commandString , this . Name ) ;
sqlConnection1 . Open ( ) ;
reader = command . ExecuteReader ( ) ;
count = 0 ;
if ( reader . HasRows )
{
while ( reader . Read ( ) )
{
// When the array is full, it is replaced through IncreaseStringArray before the write that would
// pass its end.
if ( count >= list . Length )
{
list = IncreaseStringArray ( list , 10 ) ;
}
list [ count ] = reader [ "CustomerGroupID" ] . ToString ( ) ;
count = count + 1;
}
}
}
catch ( System . Data . SqlClient . SqlException ex )
{
SqlExceptionError ( ex ) ;
return list ;
}
finally
{
sqlConnection1 . Close ( ) ;
}
return list ;
}
/// <summary>
/// Returns the ID of the first group with that name, -1 when no group has it, and an empty string
/// on a SqlException, so callers can tell a missing group from a failed query. The variable
/// companyID holds the CustomerGroupID read.
/// </summary>
private string GetCustomerGroupID ( string name )
{
SqlCommand command ;
SqlDataReader reader ;
string companyID ;
SqlConnection sqlConnection1 = ConnectToDatabase ( databaseConnection2 ) ;
companyID = "" ;
string commandString ;
try
{
command = new System . Data . SqlClient . SqlCommand ( ) ;
command . Connection = sqlConnection1 ;
command . CommandType = System . Data . CommandType . Text ;
commandString = "" ;
commandString = String . Concat ( "SELECT CustomerGroupID " , "FROM CustomerGroup WHERE Name = @name" ) ;
command . Parameters . AddWithValue ( "@name" , name ?? "" ) ;
command . CommandText = String . Format ( commandString , this . Name ) ;
sqlConnection1 . Open ( ) ;
reader = command . ExecuteReader ( ) ;
if ( reader . HasRows )
{
reader . Read ( ) ;
companyID = reader [ "CustomerGroupID" ] . ToString ( ) ;
}
else
{
companyID = "-1" ;
}
}
catch ( System . Data . SqlClient . SqlException ex )
{
SqlExceptionError ( ex ) ;
return "" ;
}
finally
{
sqlConnection1 . Close ( ) ;
}
return companyID ;
}
/// <summary>
/// Links the customer to each group in the array, reusing one connection that is opened and closed
/// for each statement. A null array, an empty customerID or an empty first entry does nothing.
/// </summary>
private void AddCustomerGroup ( string [ ] customerGroupID , string customerID )
{
if ( customerGroupID != null )
{
SqlConnection sqlConnection2 = ConnectToDatabase ( databaseConnection2 ) ;
int c = 0 ;
// The loop stops at the end of the array or at the first empty ID, matching the empty-slot padding
// of GetCustomerGroup. A SqlException breaks out of the whole loop, leaving later groups unlinked
// and skipping the log entry for the group that failed.
while ( customerGroupID . Length != 0 && customerID != "" && c < customerGroupID . Length && customerGroupID [ c ] != "" )
{
SqlCommand command ;
SqlCommand command1 ;
SqlDataReader reader ;
string customerGroupPostID = "" ;
string commandString ;
string commandStringA ;
string commandStringB ;
try
{
command1 = new System . Data . SqlClient . SqlCommand ( ) ;
command1 . Connection = sqlConnection2 ;
command1 . CommandType = System . Data . CommandType . Text ;
commandStringB = "" ;
commandStringB = String . Concat ( "SELECT CustomerGroupPostID " , "FROM CustomerGroupPost" , " WHERE " , " CustomerGroupID" , " = @customerGroupID" , " AND CustomerID" , " = @customerID" ) ;
command1 . Parameters . AddWithValue ( "@customerGroupID" , customerGroupID [ c ] ?? "" ) ;
command1 . Parameters . AddWithValue ( "@customerID" , customerID ?? "" ) ;
command1 . CommandText = String . Format ( commandStringB , this . Name ) ;
sqlConnection2 . Open ( ) ;
reader = command1 . ExecuteReader ( ) ;
if ( reader . HasRows )
{
reader . Read ( ) ;
customerGroupPostID = reader [ "CustomerGroupPostID" ] . ToString ( ) ;
}
}
catch ( System . Data . SqlClient . SqlException ex )
{
SqlExceptionError ( ex ) ;
break ;
}
finally
{
sqlConnection2 . Close ( ) ;
}
// With no existing link, a new active CustomerGroupPost row is inserted. An existing link is set
// active again instead, so a group already linked is not inserted a second time.
if ( customerGroupPostID == "" )
{
try
{
command = new System . Data . SqlClient . SqlCommand ( ) ;
command . Connection = sqlConnection2 ;
command . CommandType = System . Data . CommandType . Text ;
commandString = "" ;
commandString = String . Concat ( "INSERT INTO " , "[CustomerGroupPost]" , " (" , "[Active]" , ",[CustomerGroupID]" , ",[CustomerID]" , ") VALUES(" , "'True', @customerGroupID, @customerID" , ");" , " select @@identity as IdentityNo6" ) ;
command . Parameters . AddWithValue ( "@customerGroupID" , customerGroupID [ c ] ?? "" ) ;
command . Parameters . AddWithValue ( "@customerID" , customerID ?? "" ) ;
command . CommandText = String . Format ( commandString , this . Name ) ;
sqlConnection2 . Open ( ) ;
reader = command . ExecuteReader ( ) ;
string commandOutputIdentity = "" ;
if ( reader . HasRows )
{
reader . Read ( ) ;
commandOutputIdentity = reader [ "IdentityNo6" ] . ToString ( ) ;
}
}
catch ( System . Data . SqlClient . SqlException ex )
{
SqlExceptionError ( ex ) ;
break ;
}
finally
{
sqlConnection2 . Close ( ) ;
}
}
else
{
try
{
command = new System . Data . SqlClient . SqlCommand ( ) ;
command . Connection = sqlConnection2 ;
command . CommandType = System . Data . CommandType . Text ;
commandStringA = "" ;
commandStringA = String . Concat ( "UPDATE " , "CustomerGroupPost" , " SET " , "Active" , " = 'True' " , "WHERE" , " CustomerGroupPostID" , " = " , "@customerGroupPostID" ) ;
command . Parameters . AddWithValue ( "@customerGroupPostID" , customerGroupPostID ) ;
command . CommandText = String . Format ( commandStringA , this . Name ) ;
sqlConnection2 . Open ( ) ;
int actionOutputOneA = command . ExecuteNonQuery ( ) ;
}
catch ( System . Data . SqlClient . SqlException ex )
{
SqlExceptionError ( ex ) ;
break ;
}
finally
{
sqlConnection2 . Close ( ) ;
}
}
// One Update entry on the Customer table is logged for each group processed, subject to the user's
// flags in InsertLogEntry.
InsertLogEntry ( Note . SqlTransactionType . Update , "Customer" , customerID ) ;
c = c + 1;
}
}
}
/// <summary>
/// Writes a SqlTransactionLog row unless the logged-in user's flag for that transaction type turns
/// logging off. Returns the new identity, or an empty string when logging is skipped or a
/// SqlException occurs.
/// </summary>
private string InsertLogEntry ( Enum sqlTransactionType , string table , string id )
{
// An empty id is stored as -1.
if ( id == "" )
{
id = "-1" ;
}
// The enum is converted to its numeric value, and codes 1 to 10 each map to one of the user's Log
// flags. Any other code is always logged.
short transactionType = Convert . ToInt16 ( sqlTransactionType ) ;
bool logTransaction = true ;
if ( transactionType == 1 )
{
logTransaction = loggedInUser . LogSelect ;
}
else if ( transactionType == 2 )
{
logTransaction = loggedInUser . LogMultiSelect ;
}
else if ( transactionType == 3 )
{
logTransaction = loggedInUser . LogUpdate ;
}
else if ( transactionType == 4 )
{
logTransaction = loggedInUser . LogMultiUpdate ;
}
else if ( transactionType == 5 )
{
logTransaction = loggedInUser . LogInsert ;
}
else if ( transactionType == 6 )
{
logTransaction = loggedInUser . LogMultiInsert ;
}
else if ( transactionType == 7 )
{
logTransaction = loggedInUser . LogDelete ;
}
else if ( transactionType == 8 )
{
logTransaction = loggedInUser . LogMultiDelete ;
}
else if ( transactionType == 9 )
{
logTransaction = loggedInUser . LogExport ;
}
else if ( transactionType == 10 )
{
logTransaction = loggedInUser . LogPrint ;
}
if ( !logTransaction )
{
return "" ;
}
SqlCommand command ;
SqlDataReader reader ;
SqlConnection sqlConnection1 = ConnectToDatabase ( databaseConnection2 ) ;
string commandString ;
string transactionId = "" ;
try
{
command = new System . Data . SqlClient . SqlCommand ( ) ;
command . Connection = sqlConnection1 ;
command . CommandType = System . Data . CommandType . Text ;
DateTime now = DateTime . Now ;
commandString = "" ;
// The type code and the time are written into the statement text, while the table, id and user go
// in as parameters.
commandString = "INSERT INTO [SqlTransactionLog] (" + "[TableName]" + ",[TableID]" + ",[SqlTransactionType]" + ",[DateTime]" + ",[UserName]" + ") VALUES(" + "@tableName" + ", " + "@tableID" + ", " + "'" + transactionType . ToString ( ) + "'" + ", " + "'" + ConvertToSqlDateTime ( now ) + "'" + ", " + "@userName" + ");" + " select @@identity as IdentityNo7" ;
command . Parameters . AddWithValue ( "@tableName" , table ?? "" ) ;
command . Parameters . AddWithValue ( "@tableID" , id ?? "" ) ;
command . Parameters . AddWithValue ( "@userName" , loggedInUser . UserName ?? "" ) ;
command . CommandText = String . Format ( commandString , this . Name ) ;
sqlConnection1 . Open ( ) ;
reader = command . ExecuteReader ( ) ;
if ( reader . HasRows )
{
reader . Read ( ) ;
transactionId = reader [ "IdentityNo7" ] . ToString ( ) ;
}
}
catch ( System . Data . SqlClient . SqlException ex )
{
SqlExceptionError ( ex ) ;
return "" ;
}
finally
{
sqlConnection1 . Close ( ) ;
}
return transactionId ;
}
}
}
