-- Menú adicional de los usuarios 9001 y 9002 en los idiomas 1 y 2 (SpartanAdditionalMenu tests)
DELETE FROM Spartan_Additional_Menu WHERE Id_User IN (9001, 9002);
INSERT INTO Spartan_Additional_Menu (Id_User, Language_Id, Description, URL) VALUES
    (9001, 1, 'Reportes', '/reportes'),
    (9001, 1, 'Ayuda', '/ayuda'),
    (9001, 2, 'Reports', '/reports'),
    (9002, 1, 'Pacientes', '/pacientes'),
    (9002, 2, 'Patients', '/patients');
