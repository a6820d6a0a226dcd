// 006 WebServiceSRCM: favourite products (ApiN), waiter notifications (ApiNotificacion), groups
// visible per station (ApiO) and tables (ApiQ), behind the device gate where the routes have one.
using System;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Accounts006 supplies the shared site and the Check, Post and Scalar helpers.
    /// </summary>
    [Collection("Srcm006")]
    public class MesasTests : Accounts006
    {
        public MesasTests(Srcm006Host site) : base(site) { }

        [Fact]
        public void FavouritesAndVisibleGroups_AreServedToARegisteredDevice()
        {
            // These routes take the device id first; a device that was never registered gets
            // "errorsql" (see the last assert).
            site.RegisterDevice("DEV7F");
            // visible_menu 0 keeps PR7F out of the menu's group list, which is checked below.
            site.Sql("INSERT INTO productos (idproducto, descripcion, idgrupo, visible_menu) VALUES ('PR7F', 'Favorito', 'G7F', 0)");
            site.Sql("INSERT INTO productosdetalle (idproducto, precio, favorito, bloqueado) VALUES ('PR7F', 10, 1, 0)");
            site.Sql("INSERT INTO grupos (idgrupo, descripcion) VALUES ('G7F', 'Grupo favorito')");
            site.Sql("INSERT INTO subgrupos (idsubgrupo, descripcion) VALUES ('S7F', 'Sub favorito')");
            site.Sql("INSERT INTO subgruposproductos (idsubgrupo, idproducto) VALUES ('S7F', 'PR7F')");
            // The group G7FSG has no row in grupos, and PR7FSG has no subgroup.
            site.Sql("INSERT INTO productos (idproducto, descripcion, idgrupo) VALUES ('PR7FSG', 'Favorito sin grupo', 'G7FSG')");
            site.Sql("INSERT INTO productosdetalle (idproducto, precio, favorito, bloqueado) VALUES ('PR7FSG', 10, 1, 0)");
            site.Sql("INSERT INTO estaciones (idestacion, bloqueararearestaurant, estacionpocket) VALUES ('T7O', 0, 1)");
            // The values fill the visibility columns in table order; the asserts show apLunes as
            // true and Friday's end as "02:00" with viernesdiafin 1.
            site.Sql("INSERT INTO gruposdeproductosvisibles VALUES ('T7O', 'G7F', 1, 0, 1, 1, 1, 1, 1, 0, 0, " +
                "'08:00', '23:00', 0, '08:00', '23:00', 0, '08:00', '23:00', 0, '08:00', '23:00', 0, '08:00', '02:00', 1, '', '', 0, '', '', 0)");

            // The whole object is compared, so the field names and their order are part of the
            // answer's shape.
            Assert.Contains("{\"idgrupo\":\"G7F\",\"descripciongrupo\":\"Grupo favorito\",\"idsubgrupo\":\"S7F\",\"descripcionsubgrupo\":\"Sub favorito\",\"idproducto\":\"PR7F\"}",
                site.GetDecoded("/Servicio/Favoritos/DEV7F,true,false"));
            // A missing group or subgroup comes back as empty strings, not as null.
            Assert.Contains("{\"idgrupo\":\"G7FSG\",\"descripciongrupo\":\"\",\"idsubgrupo\":\"\",\"descripcionsubgrupo\":\"\",\"idproducto\":\"PR7FSG\"}",
                site.GetDecoded("/Servicio/Favoritos/DEV7F,true,false"));                                   // its group is not in grupos
            string visibles = site.GetDecoded("/Servicio/Grupovisible/DEV7F,true,false");
            Assert.Contains("\"idestacion\":\"T7O\",\"idgrupo\":\"G7F\",\"visible\":true,\"visiblesiempre\":false,\"apLunes\":true", visibles);
            Assert.Contains("\"viernesfin\":\"02:00\",\"viernesdiafin\":1", visibles);
            // G7F is in Grupovisible for this device but not in Grupovisiblemenu.
            Assert.DoesNotContain("G7F", site.GetDecoded("/Servicio/Grupovisiblemenu/DEV7F,true,false"));     // not on the menu
            Assert.Equal("errorsql", site.Get("/Servicio/Grupovisible/DEV7-UNKNOWN,true,false"));
        }

        [Fact]
        public void Notifications_AreInsertedReadAndMarkedRead()
        {
            site.Sql("INSERT INTO cuentas (clavemesa, clavemesero, estacion) VALUES ('C7X', 'M7X', 'T7')");
            long folio = Accounts006.Check(site, "C7X", "M7X", 90);

            // Inserta answers a JSON array holding "1".
            Assert.Equal("[\"1\"]", Accounts006.Post(site, "/Servicio/Notificacion/Inserta", "idcuenta", "C7X", "idmesero", "M7X", "mensaje", "Mesa lista", "tipo_notificacion", "2"));
            // The new notification's id is the highest one for waiter M7X.
            long id = Accounts006.Scalar(site, "SELECT MAX(id_notificacion) FROM tempnotificaciones WHERE idmesero = 'M7X'");
            // With 0 as the second argument the unread notification is listed, with the check's
            // folio taken from account C7X.
            string leidas = site.GetDecoded("/Servicio/Notificacion/M7X,0");
            Assert.Contains("\"id_notificacion\":" + id + ",\"estatus_notificacion\":false,\"foliocuenta\":" + folio + ",\"idcuenta\":\"C7X\",\"idmesero\":\"M7X\",\"mensaje\":\"Mesa lista\"", leidas);
            // With the new id as the second argument the list is empty.
            Assert.Equal("[]", site.GetDecoded("/Servicio/Notificacion/M7X," + id));

            // Actualizar takes a Base64 JSON array of ids and answers Base64 "1".
            Assert.Equal(Accounts006.B64("1"), Accounts006.Post(site, "/Servicio/Notificacion/Actualizar", "notificacion", Accounts006.B64("[" + id + "]")));
            // Afterwards the row has estatus_notificacion 1 and sistema_leido 2.
            Assert.Equal(2, Accounts006.Scalar(site, "SELECT sistema_leido FROM tempnotificaciones WHERE id_notificacion = @id AND estatus_notificacion = 1", "@id", id));
            // Notifications marked read drop out of the list.
            Assert.Equal("[]", site.GetDecoded("/Servicio/Notificacion/M7X,0"));
        }

        [Fact]
        public void Tables_FreeAssignedToAWaiterOccupiedAndOnTheMap()
        {
            site.RegisterDevice("DEV7Q");
            // Two free tables in different areas; only AR7F gets an areasrestaurant row.
            site.Sql("INSERT INTO mesas (idmesa, idarearestaurant, estatus_ocupacion, personas) VALUES ('ME7F', 'AR7F', 0, 4), ('ME7G', 'AR7G', 0, 2)");
            site.Sql("INSERT INTO areasrestaurant (idarearestaurant, descripcion) VALUES ('AR7F', 'Terraza')");
            // Waiter M7F has capturarestringidamesas set and only ME7F assigned.
            site.Sql("INSERT INTO meseros (idmesero, nombre, tipo, capturarestringidamesas) VALUES ('M7F', 'Mesero mesas', 1, 1)");
            site.Sql("INSERT INTO mesasasignadas (idmesa, idmesero, activo) VALUES ('ME7F', 'M7F', 1)");

            string libres = site.GetDecoded("/Servicio/Mesas/DEV7Q,true,false");
            // A free table is listed with an empty waiter and enviado 0.
            Assert.Contains("{\"idmesa\":\"ME7F\",\"idarearestaurant\":\"AR7F\",\"status_ocupacion\":0,\"idmesero\":\"\",\"enviado\":0,\"personas\":4}", libres);
            Assert.Contains("\"idmesa\":\"ME7G\"", libres);
            // ObtenerMesas is keyed by the waiter, not by a device.
            string asignadas = site.GetDecoded("/Servicio/ObtenerMesas/M7F");
            Assert.Contains("\"idmesa\":\"ME7F\"", asignadas);
            Assert.DoesNotContain("ME7G", asignadas);                                                   // the waiter may only take his tables
            // Occupying ME7G answers "True" and sets estatus_ocupacion to 1, after which it drops
            // out of the free list.
            Assert.Equal("True", site.Get("/Servicio/Mesas/Mesa/ME7G"));
            Assert.Equal(1, Accounts006.Scalar(site, "SELECT estatus_ocupacion FROM mesas WHERE idmesa = 'ME7G'"));
            Assert.DoesNotContain("ME7G", site.GetDecoded("/Servicio/Mesas/DEV7Q,true,false"));
            string mapa = site.GetDecoded("/Servicio/MapaMesas/DEV7Q,true,false");
            Assert.Contains("\"idmesa\":\"ME7F\"", mapa);
            Assert.DoesNotContain("ME7G", mapa);                                                        // its area is not on the map
            // An unknown device gets "errorsql" from the map route as well.
            Assert.Equal("errorsql", site.Get("/Servicio/MapaMesas/DEV7-UNKNOWN,true,false"));
        }
    }
}
