-- Una tabla por entidad (Zalrimex.Core.Classes): columnas = propiedades escalares, llave = [Key]
CREATE TABLE IF NOT EXISTS Spartan_User (
    Id_User serial PRIMARY KEY,
    Name text,
    Username text,
    Password text
);

CREATE TABLE IF NOT EXISTS Spartan_Bitacora_SQL (
    Folio serial PRIMARY KEY,
    Object_Id integer,
    Key_Value integer,
    Type_Sql text,
    Stored_Procedure text,
    Json text,
    Success boolean,
    Error text,
    Usuario text,
    Fecha timestamp
);

CREATE TABLE IF NOT EXISTS Bancos (
    Clave serial PRIMARY KEY,
    Nombre text,
    Nombre_Completo text,
    Codigo text
);
