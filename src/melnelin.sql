-- MELNELIN's tables: members (uyeler) and the products they claim for points (urunler).
CREATE TABLE IF NOT EXISTS uyeler (
    id INT AUTO_INCREMENT PRIMARY KEY,
    kullaniciAdi VARCHAR(100) NOT NULL,
    sifre VARCHAR(100) NOT NULL,
    firma VARCHAR(200) NOT NULL DEFAULT '',
    isim VARCHAR(100) NOT NULL DEFAULT '',
    soyisim VARCHAR(100) NOT NULL DEFAULT '',
    sehir VARCHAR(100) NOT NULL DEFAULT '',
    cepTelefon VARCHAR(30) NOT NULL DEFAULT '',
    isTelefon VARCHAR(30) NOT NULL DEFAULT '',
    eposta VARCHAR(200) NOT NULL DEFAULT '',
    adres VARCHAR(500) NOT NULL DEFAULT ''
) DEFAULT CHARSET=utf8mb4;

-- Column order matters: the points history reads tarih, urunno, urunadi and puan by position (3, 4, 6, 7).
CREATE TABLE IF NOT EXISTS urunler (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    uyeid INT NULL,
    onay INT NOT NULL DEFAULT 1,
    tarih DATE NULL,
    urunno VARCHAR(50) NOT NULL,
    marka VARCHAR(100) NOT NULL DEFAULT '',
    urunadi VARCHAR(200) NOT NULL,
    puan INT NOT NULL DEFAULT 0
) DEFAULT CHARSET=utf8mb4;
