/*
 * Catalogues two files and an album under /Rock in memory, then prints that album's files as XML.
 */
#:project src/tcb3.csproj
var bd = new tcb3.ManejadorBDSQLite(":memory:");
bd.AbrirConexion();
bd.InsertarVolumen("CD1", "CD", "");
foreach (var f in "1.ogg 2.ogg".Split()) bd.InsertarArchivo(f, "", "", "/Rock", "CD1");
bd.InsertarAlbum("Rock", "Yo", "", "/Rock", "CD1");
Console.WriteLine(bd.VerTemas("Rock", "Yo").GetXml());
