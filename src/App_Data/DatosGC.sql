-- Base de datos DatosGC: tablas y columnas que usa la aplicación, y sus datos iniciales.
CREATE TABLE Permisos (id_permiso INTEGER PRIMARY KEY, nombre_permiso NVARCHAR(50));
CREATE TABLE Usuarios (nombre NVARCHAR(50), contrasenya NVARCHAR(50), email NVARCHAR(100), id_permiso INTEGER);
CREATE TABLE Configuracion (servidor NVARCHAR(100), email NVARCHAR(100), contrasenya_email NVARCHAR(50));
CREATE TABLE Plantilla (id_plantilla INTEGER PRIMARY KEY, nombre NVARCHAR(50), descripcion NVARCHAR(200));
CREATE TABLE Tipos (id_tipo INTEGER PRIMARY KEY, nombre NVARCHAR(50));
CREATE TABLE Secciones (nombre NVARCHAR(50), contenido NVARCHAR(4000), id_plantilla INTEGER, id_tipo INTEGER, orden INTEGER);

INSERT INTO Permisos VALUES (1, 'ADMINISTRADOR');
INSERT INTO Permisos VALUES (2, 'DISEÑADOR');
INSERT INTO Permisos VALUES (3, 'REDACTOR');

INSERT INTO Tipos VALUES (1, 'Cabecera');
INSERT INTO Tipos VALUES (2, 'CentroIzqda');
INSERT INTO Tipos VALUES (3, 'Centro');
INSERT INTO Tipos VALUES (4, 'Centrodrcha');
INSERT INTO Tipos VALUES (5, 'PIE');

INSERT INTO Plantilla VALUES (1, 'Portada', 'Cabecera, tres columnas y pie');
INSERT INTO Plantilla VALUES (2, 'Noticias', 'Cabecera y columna central de noticias');
INSERT INTO Plantilla VALUES (3, 'Contacto', 'Cabecera, texto central y pie con los datos de contacto');

INSERT INTO Usuarios VALUES ('admin', 'Admin1', 'admin@example.com', 1);
