CREATE TABLE ContactU (Id INTEGER PRIMARY KEY AUTOINCREMENT, Name text, Email text, Phone text, Text text);
CREATE TABLE RegUser (Id INTEGER PRIMARY KEY AUTOINCREMENT, FullName text, Username text, Email text, Password text, ConformPassword text, CardType text, CardNumber text, Role text);
CREATE TABLE GiftVoucher (Id INTEGER PRIMARY KEY AUTOINCREMENT, BookName text, RecepientAddress text, Your_Email text);
CREATE TABLE BookCategory (CategoryId INTEGER PRIMARY KEY AUTOINCREMENT, Writer text, Publisher text, Price real, Edition text, Name text);
